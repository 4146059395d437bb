/*
 * Plays the game's sounds. One-shot effects go through this object's AudioSource and background
 * music through audioSourceBG. A second track on audioSourceBGLimit can crossfade against the
 * background music. playLinking_grade also flashes one of the tweenAlphaG banners for larger
 * links. The music setting stored under MusicStateInformation can mute the second track.
 */
using UnityEngine;
using System.Collections;

public class SoundControl : MonoBehaviour 
{
	public AudioSource audioSourceBGLimit;
	public AudioSource audioSourceBG;
	public AudioSource audioSource;

	//背景音乐
	public AudioClip[] bg_Clips;
	//连接
	public AudioClip[] linking_3_Clips,linking_Clips;
	//星星音效
	public AudioClip[] star_Clips;
	//元素下落
	public AudioClip fall_Clip;
	//换位并且消除连续消除 直 + 横
	public AudioClip change_H_V_Clip;
	//换位并且消除5个以上
	public AudioClip change_Exp_Clip;
	//换位并且消除 直 或者 横
	public AudioClip change_OneKind_Clip;
	//消除横行或者直行
	public AudioClip h_V_Clip;
	//消除5个以上
	public AudioClip exp_Clip;
	//消除4个
	public AudioClip oneKind_Clip;
	//消除5个以上,然后再消除5个以上
	public AudioClip exp_exp_Clip;
	//消除5个以上,然后再消除横型或者直型
	public AudioClip exp_HV_Clip;
	//消除5个以上,然后再消除4个
	public AudioClip exp_OneKind_Clip;
	//消除4个,然后在消除4个
	public AudioClip oneKind_OneKind_Clip;
	//消除4个,然后在消除横型或者竖型
	public AudioClip oneKind_HV_Clip;
	//爆炸
	public AudioClip zhaDan_Clip_Boom;
	//冰冻
	public AudioClip mapFro_Clip;
	//有障碍出现
	public AudioClip obs_Clip;
	//病毒出现
	public AudioClip appear_Clip;
	//交换失败
	public AudioClip exchange_Fail_Clip;
	//下面几个元素消失
	public AudioClip refresh_In_Clip;
	//男女生落下
	public AudioClip boyGirl_Fall_Clip;
	//游戏成功
	public AudioClip win_Clip;
	//游戏失败
	public AudioClip lose_Clip;
	//好
	public AudioClip good_Clip;
	//很好
	public AudioClip well_Clip;
	//绝妙
	public AudioClip wonderful_Clip;
	//道具效果
	public AudioClip tools_refresh,tools_brush,tools_chuizi,tools_jiaohuan_select,tools_jiaohuan_use;

	//宝石激活
	public AudioClip tools_jewel;
	//奖励音效
	public AudioClip reward_Clip;
	//猫叫声
	public AudioClip catSmile;

	//换位音效
	public AudioClip change;

	//时间提示声
	public AudioClip remind_time;

	public TweenAlpha[] tweenAlphaG;

	public AudioClip boss;
	public AudioClip bossLater;

	float bgv_;

	public void changeGameVolume(float v)
	{
		// audio is the AudioSource on this GameObject, so this scales every one-shot effect.
		audio.volume = v;
		Debug.Log("set music ! : "+v);
	}

	public void changeBGVolume(float bgv)
	{
		// Keeps the unclamped value for playBG_Limit to restore, while the source itself is
		// capped: 0.9 stores 0.9 but plays at 0.7.
		bgv_ = bgv;
		bgv = Mathf.Clamp(bgv,0,0.7f);
		// Runs first because it may write the unclamped bgv_ to audioSourceBG, which the next
		// statement overwrites with the clamped value.
		playBG_Limit(0,true);
		audioSourceBG.volume = bgv;
		
		Debug.Log("set sound ! : "+bgv);
		if(!audioSourceBG.isPlaying)
		{
			audioSourceBG.Play();
		}
	}
	float bgvl_;
	/// <summary>
	/// A nonzero v crossfades: audioSourceBG fades to 0 while this track rises from 0 to v over 3
	/// s. A zero v cancels both fades, silences this track and restores audioSourceBG unless
	/// CalScore.isGetResult is set.
	/// </summary>
	public void playBG_Limit(float v,bool isLoop)
	{
		bgvl_ = v;
		bgvl_ = Mathf.Clamp(bgvl_,0,0.7f);
		if(audioSourceBGLimit == null)
			return;
		
		// A stored 0 mutes this track; the default 1 applies when nothing is stored.
		if(GlobeData_UI.GetInstance.getInt("MusicStateInformation",1) == 0)
		{
			audioSourceBGLimit.volume = 0;
		}
		else
		{
			if(v != 0)
			{
				audioSourceBGLimit.volume = bgv_;
				// Started by name so that StopCoroutine with the same name can cancel them.
				StartCoroutine("changeVB");

				audioSourceBGLimit.volume = 0;
				StartCoroutine("changeVBL");
			}
			else
			{
				// A fade still running would undo the volumes set here.
				StopCoroutine("changeVB");
				StopCoroutine("changeVBL");
				audioSourceBGLimit.volume = bgvl_;
				if(!CalScore.GetInstance.isGetResult)
				{
					audioSourceBG.volume = bgv_;
				}
			}
		}
		audioSourceBGLimit.loop = isLoop;

		if(!audioSourceBGLimit.isPlaying)
		{
			audioSourceBGLimit.Play();
		}
	}

	IEnumerator changeVB()
	{
		float t_total = 3;
		float t=0;
		// Linear fade from the starting volume to 0 over 3 s. E.g. from 0.6 it is 0.3 at 1.5 s,
		// and Clamp01 makes the last step land exactly on 0.
		float v = audioSourceBG.volume;
		while(true)
		{
			t += Time.deltaTime;
			audioSourceBG.volume = Mathf.Lerp(v,0,Mathf.Clamp01(t/t_total));
			if(t >= t_total)
			{
				break;
			}
			yield return null;
		}
	}

	IEnumerator changeVBL()
	{
		float t_total = 3;
		float t=0;
		// The fade starts from the limit source's own volume, set to 0 before it starts.
		float v = audioSourceBGLimit.volume;
		while(true)
		{
			t += Time.deltaTime;
			// The target bgvl_ is read each frame; e.g. with bgvl_ 0.5 the volume is 0.25 at 1.5
			// s.
			audioSourceBGLimit.volume = Mathf.Lerp(v,bgvl_,Mathf.Clamp01(t/t_total));
			if(t >= t_total)
			{
				break;
			}
			yield return null;
		}
	}

	public void playBGMusic(int level)
	{
		Debug.Log("play sound !");
		// Needs at least two clips in bg_Clips.
		audioSourceBG.clip = bg_Clips[1];
		audioSourceBG.Play();
	}

	public void playExchange()
	{
		// Like the other single-clip play methods, this uses PlayOneShot, so the clip overlaps
		// sounds already playing instead of cutting them off.
		audio.PlayOneShot(exchange_Fail_Clip);
	}

	public void playLinking_grade(int linkCount_grade)
	{
		// Grades map as follows: 7 or more gives the top clip and banner 2, 5–6 banner 1, and 3–4
		// banner 0; 2 or less plays nothing. Banners are skipped while GuidetNovice.isLeading is
		// set.
		if(linkCount_grade > 6)
		{
			audio.PlayOneShot(wonderful_Clip);
			if(!GuidetNovice.isLeading)
				StartCoroutine(playGradgeG(2));
		}
		else if(linkCount_grade > 4)
		{
			audio.PlayOneShot(well_Clip);
			if(!GuidetNovice.isLeading)
				StartCoroutine(playGradgeG(1));
		}
		else if(linkCount_grade > 2)
		{
			audio.PlayOneShot(good_Clip);
			if(!GuidetNovice.isLeading)
			StartCoroutine(playGradgeG(0));
		}
	}

	public void playLinking(int index)
	{
		// Indices below linking_3_Clips.Length use that array; higher ones continue into
		// linking_Clips, clamped to its last clip. E.g. with three clips in each, index 7 becomes
		// 4 and then 2.
		if(index < linking_3_Clips.Length)
		{
			play_linking_3(index);
			return;
		}

		if(linking_Clips == null)
			return;
		index -= linking_3_Clips.Length;
		index = Mathf.Clamp(index,0,linking_Clips.Length-1);
		audio.PlayOneShot(linking_Clips[index]);
	}

	void play_linking_3(int index)
	{
		// Clamping sends a negative index to the first clip.
		index = Mathf.Clamp(index,0,linking_3_Clips.Length-1);
		audio.PlayOneShot(linking_3_Clips[index]);
	}

	public void playStart(int index)
	{
		if(star_Clips == null || star_Clips.Length == 0)
			return;
		index = Mathf.Clamp(index,0,star_Clips.Length - 1);
		audio.PlayOneShot(star_Clips[index]);
	}

	public void playIn()
	{
		audio.PlayOneShot(refresh_In_Clip);
	}

	//换位并且消除连续消除 直 + 横
	public void playChangeHV()
	{
		audio.PlayOneShot(change_H_V_Clip);
	}
	//换位并且消除5个以上
	public void playChangeExp()
	{
		audio.PlayOneShot(change_Exp_Clip);
	}
	//换位并且消除 直 或者 横
	public void playChangeOneKind()
	{
		audio.PlayOneShot(change_OneKind_Clip);
	}
	//消除横行或者直行
	public void play_HV()
	{
		audio.PlayOneShot(h_V_Clip);
	}
	//消除5个以上
	public void playExp()
	{
		audio.PlayOneShot(exp_Clip);
	}
	//消除4个
	public void playOneKind()
	{
		audio.PlayOneShot(oneKind_Clip);
	}
	//消除5个以上,然后再消除5个以上
	public void playExp_Exp()
	{
		audio.PlayOneShot(exp_exp_Clip);
	}
	//消除5个以上,然后再消除4个
	public void playExp_OneKind()
	{
		audio.PlayOneShot(exp_OneKind_Clip);
	}
	//消除5个以上,然后再消除横型或者直型
	public void playExp_HV()
	{
		audio.PlayOneShot(exp_HV_Clip);
	}
	//消除4个,然后在消除4个
	public void playOneKindOneKind()
	{
		audio.PlayOneShot(oneKind_OneKind_Clip);
	}
	//消除4个,然后在消除横型或者竖型
	public void playOneKind_HV()
	{
		audio.PlayOneShot(oneKind_HV_Clip);
	}

	//男女生落下
	public void playBoyGirlFall()
	{
		audio.PlayOneShot(boyGirl_Fall_Clip);
	}
	//元素下落
	public void playElementFall()
	{
		audio.PlayOneShot(fall_Clip);
	}
	//爆炸
	public void playZhaDan_Boom()
	{
		audio.PlayOneShot(zhaDan_Clip_Boom);
	}
	//冰冻
	public void playMapFrozen()
	{
		audio.PlayOneShot(mapFro_Clip);
	}
	//游戏成功
	public void playWinGame()
	{
		audio.PlayOneShot(win_Clip);
	}
	//游戏失败
	public void playLoseGame()
	{
		audio.PlayOneShot(lose_Clip);
	}
	//刷新
	public void playToolsRefresh()
	{
		audio.PlayOneShot(tools_refresh);
	}
	//刷子
	public void playToolsBrush()
	{
		audio.PlayOneShot(tools_brush);
	}
	//锤子
	public void playToolsChuiZi()
	{
		audio.PlayOneShot(tools_chuizi);
	}
	//交换道具选择
	public void playToolsJiaoHuan_Select()
	{
		audio.PlayOneShot(tools_jiaohuan_select);
	}
	//交换道具使用
	public void playToolsJiaoHuan_use()
	{
		audio.PlayOneShot(tools_jiaohuan_use);
	}
	//宝石激活
	public void playToolsJewel()
	{
		audio.PlayOneShot(tools_jewel);
	}
	//奖励音效
	public void playRewardTime()
	{
		audio.PlayOneShot(reward_Clip);
	}

	public void playChange()
	{
		audio.PlayOneShot(change);
	}

	public void playRemindTime()
	{
		audio.PlayOneShot(remind_time);
	}

	//有障碍出现
	public void playObs()
	{
		audio.PlayOneShot(obs_Clip);
	}
	//病毒出现
	public void playVirusesShow()
	{
		audio.PlayOneShot(appear_Clip);
	}
	
	public void playCat()
	{
		audio.PlayOneShot(catSmile);
	}

	public void playBoss()
	{
		audio.PlayOneShot(boss);
	}

	IEnumerator playBossAndHaHa()
	{
		audio.PlayOneShot(boss);
		yield return new WaitForSeconds(boss.length * 0.5f);
		audio.PlayOneShot(bossLater);
	}


	IEnumerator playGradgeG(int index)
	{
		if(tweenAlphaG == null)
			yield break;
		// Timeline: fade in over 0.5 s, hold until 0.8 s, fade out over 0.5 s, then hide at 1.3 s.
		setParpTweenA(index,0,1,0.5f);
		tweenAlphaG[index].gameObject.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		setParpTweenA(index,1,0,0.5f);
		yield return new WaitForSeconds(0.5f);
		tweenAlphaG[index].gameObject.SetActive(false);
	}

	void setParpTweenA(int index,float from,float to,float duration)
	{
		tweenAlphaG[index].from = from;
		tweenAlphaG[index].to = to;
		tweenAlphaG[index].duration = duration;
		
		// Rewinding first makes a reused tween start from the new from value rather than where its
		// last run stopped.
		tweenAlphaG[index].ResetToBeginning();
		tweenAlphaG[index].enabled = true;
	}
}

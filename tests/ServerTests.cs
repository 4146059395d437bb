using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// The game's server requests: the frames (MessageSend, MessageReceive, IoBuffer), and the map's
// daily sign-in, gift code, seven-day tasks and announcements against the server stand-in,
// started in this process on a free loopback port that the setting points at.
[Collection("StubEngine")]
public class ServerTests : IDisposable
{
	readonly string overlay = Path.Combine(Path.GetTempPath(), "ServerTests_" + Path.GetRandomFileName());
	readonly StringBuilder log = new StringBuilder();
	Server server;
	HostRunner runner;
	GlobeData_UI gdu;

	public ServerTests()
	{
		Directory.CreateDirectory(overlay);
		StubEngine.ResourcesOverlay = overlay;
		StubEngine.PrefsPath = null;
	}

	public void Dispose()
	{
		if (server != null)
			server.Stop();
		StubEngine.ResourcesOverlay = null;
		StubEngine.Offline = false;
		Directory.Delete(overlay, true);
	}

	// The server on a data folder of the test's own, which keeps its state (its files, the
	// announcements replaced when given), and the setting pointing at it.
	void startServer(string announcements = null)
	{
		string folder = Path.Combine(overlay, "data");
		Directory.CreateDirectory(folder);
		foreach (string file in new[] { "GiftCodes.txt", "SevenTasks.txt", "Announcements.txt" })
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(folder, file), true);
		if (announcements != null)
			File.WriteAllText(Path.Combine(folder, "Announcements.txt"), announcements);
		server = new Server(folder);
		pointSettingAt(server.Start(0));
	}

	void pointSettingAt(int port)
	{
		File.WriteAllText(Path.Combine(overlay, "ServerSetting.txt"), "127.0.0.1:" + port);
	}

	static int closedPort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	// A launch taken straight to the map; the announcement's request (sent when online) is
	// answered before this returns.
	void openTheMap(bool offline = false)
	{
		runner = HostRunner.Start(new HostOptions { Offline = offline }, line => log.AppendLine(line));
		gdu = GlobeData_UI.GetInstance;
		Application.LoadLevel("LevelSelectMap");
		runner.Run("wait 1");
		waitFor(isIdle);
	}

	bool isIdle()
	{
		return find<ConnectServer>().connectResult == ConnectResult.NULL;
	}

	static T find<T>() where T : Component
	{
		return StubEngine.AllObjects().Select(o => o.GetComponent<T>()).First(c => c != null);
	}

	int coins()
	{
		return gdu.pullIntData(KeyType.MONEY);
	}

	// Frames go on (game time) until the answer is in, or 5 seconds of real time.
	void waitFor(Func<bool> answered)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!answered() && clock.ElapsedMilliseconds < 5000)
		{
			StubEngine.Frame(0.05f);
			Thread.Sleep(5);
		}
		StubEngine.Frame(0.05f);
		Assert.True(answered(), "no answer in time; printed:\n" + log);
	}

	void signIn()
	{
		runner.Run("click GlobelUICtrl.callTheEveryDayReward");
		runner.Run("click GlobelUICtrl.getEveryDayReward");
		waitFor(isIdle);
	}

	[Fact]
	public void requestFrameIsMagicLengthOpCodeAndBody()
	{
		MessageSend send = new MessageSend();
		byte[] frame = send.setInfoBase(104, send.setSignInfo("1.0.0", "ab"));

		byte[] body = { 0, 5, (byte)'1', (byte)'.', (byte)'0', (byte)'.', (byte)'0', 0, 2, (byte)'a', (byte)'b' };
		byte[] expected = new byte[] { 0x55, 0xAA, 0, 0, 0, (byte)(body.Length + 8), 0, 104 }.Concat(body).ToArray();
		Assert.Equal(expected, frame);
	}

	// A reply body written with IoBuffer and framed like a request.
	static byte[] reply(short opCode, Action<IoBuffer> write)
	{
		IoBuffer body = new IoBuffer();
		write(body);
		return new MessageSend().setInfoBase(opCode, body.getBuffer());
	}

	[Fact]
	public void replyIsParsedAndAWrongOpCodeGivesTheEmptyObject()
	{
		Action<IoBuffer> codeReply = body =>
		{
			body.putBytes(new byte[] { 1 });
			body.putLong(7);
			body.putBytes(new byte[] { 0xFE });
			body.putLong(1);
			body.putInt(3);
		};
		MessageReceive receive = new MessageReceive();

		CodeInfo code = receive.getCodeInfo(reply(107, codeReply));
		Assert.Equal(1, code.VersionResult);
		Assert.Equal(7, code.UserId);
		Assert.Equal(-2, code.CodeResult);
		Assert.Equal(1, code.ItemId);
		Assert.Equal(3, code.ItemCount);

		CodeInfo wrong = receive.getCodeInfo(reply(105, codeReply));
		Assert.Equal(0, wrong.VersionResult);
		Assert.Equal(0, wrong.ItemCount);
	}

	[Fact]
	public void aNegativeTaskCountGivesNull()
	{
		byte[] frame = reply(113, body =>
		{
			body.putBytes(new byte[] { 1 });
			body.putLong(7);
			body.putInt(1);
			body.putInt(-1);
		});

		Assert.Null(new MessageReceive().getTaskInfo(frame));
	}

	// The daily sign-in: today's reward once a day; the server itself refuses a second sign the
	// same day.
	[Fact]
	public void theDailyRewardIsGrantedOnceADay()
	{
		startServer();
		openTheMap();
		int before = coins();

		signIn();

		Assert.Equal(before + gdu.RewardOfEveryDay[0].rewardNums2, coins());
		Assert.Equal(1, gdu.getInt("TimesOfTheMonth", 0));
		Assert.True(gdu.isToday());

		// The game's own mark of the day is cleared, so only the server stops the second claim.
		gdu.setString(MenuUICtrl.hadSignToday, "none");
		signIn();

		Assert.Equal("签到过了", find<GlobelUICtrl>().failLabe.text);
		Assert.Equal(before + gdu.RewardOfEveryDay[0].rewardNums2, coins());
		Assert.Equal(1, gdu.getInt("TimesOfTheMonth", 0));
	}

	[Fact]
	public void offlineTheDailyRewardAsksToCheckTheNetwork()
	{
		pointSettingAt(closedPort());
		openTheMap(offline: true);
		int before = coins();

		signIn();

		Assert.Equal("请检查网络......", find<GlobelUICtrl>().failLabe.text);
		Assert.Equal(before, coins());
	}

	// The reply of the last request is not handed out again when the connect fails.
	[Fact]
	public void aFailedConnectReportsTheFailure()
	{
		startServer();
		openTheMap();
		signIn();
		int before = coins();
		pointSettingAt(closedPort());
		gdu.setString(MenuUICtrl.hadSignToday, "none");

		signIn();

		Assert.Equal("访问失败，请稍后再试！", find<GlobelUICtrl>().failLabe.text);
		Assert.Equal(before, coins());
		Assert.Equal(1, gdu.getInt("TimesOfTheMonth", 0));
	}

	// The gift code: a typed code grants its item once, also after the server restarts; a used or
	// unknown code says why.
	[Fact]
	public void aGiftCodeGrantsItsItemOnce()
	{
		startServer();
		openTheMap();
		RewardCode code = find<RewardCode>();
		int hammers = gdu.pullIntData(KeyType.TOOLS_CHUIZI);

		runner.Run("click RewardCode.openTheCode");
		runner.Run("type HAMMER3");
		runner.Run("click RewardCode.sendTheCode");
		waitFor(isIdle);

		Assert.Equal(hammers + 3, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
		Assert.Equal("兑换成功，获得" + UmengStatistics.tools_chuizi + " x3", code.tipsLabel.text);

		server.Stop();
		startServer();
		runner.Run("click RewardCode.sendTheCode");
		waitFor(isIdle);
		Assert.Equal("被使用过了", code.tipsLabel.text);

		runner.Run("type NOSUCHCODE");
		runner.Run("click RewardCode.sendTheCode");
		waitFor(isIdle);
		Assert.Equal("错误的激活码", code.tipsLabel.text);
		Assert.Equal(hammers + 3, gdu.pullIntData(KeyType.TOOLS_CHUIZI));
	}

	// The seven-day tasks: the days and their states; today's task once its levels are passed, and
	// only once; offline, the list saved with it done.
	[Fact]
	public void todaysTaskIsSubmittedOnce()
	{
		startServer();
		openTheMap();
		SevenTask task = find<SevenTask>();
		DataOfWeekTask first = gdu.DataOfWeekTask[0];

		runner.Run("click SevenTask.openTheTask");
		waitFor(isIdle);

		Assert.Equal(1, task.dayIndex);
		Assert.EndsWith("今日任务", task.dayLabels[0].text);
		Assert.EndsWith("未完成", task.dayLabels[1].text);

		runner.Run("click SevenTask.submitTheTask");
		Assert.Equal("任务还没有完成：" + first.taskDescription, task.tipsLabel.text);

		gdu.setInt("MaxLevel", first.levelNeed);
		int before = gdu.pullIntData((KeyType)first.rewardKey);
		runner.Run("click SevenTask.submitTheTask");
		waitFor(isIdle);

		Assert.Equal(before + first.rewardNums, gdu.pullIntData((KeyType)first.rewardKey));
		Assert.EndsWith("已完成", task.dayLabels[0].text);

		runner.Run("click SevenTask.submitTheTask");
		waitFor(isIdle);
		Assert.Equal("该任务已经在更早时间内完成", task.tipsLabel.text);
		Assert.Equal(before + first.rewardNums, gdu.pullIntData((KeyType)first.rewardKey));

		StubEngine.Offline = true;
		runner.Run("click SevenTask.openTheTask");
		Assert.EndsWith("已完成", task.dayLabels[0].text);
	}

	// The announcements: the announcement on the map, the code button's switch kept.
	[Fact]
	public void theAnnouncementIsShownWithItsSwitches()
	{
		startServer();
		openTheMap();
		Announcement notice = find<Announcement>();
		CheckIsOpenThing check = find<CheckIsOpenThing>();

		Assert.True(notice.AnnG.activeSelf);
		Assert.Contains("每天签到可以领取奖励", notice.contextLabel.text);
		Assert.True(PlayerPrefs.HasKey("code_open"));
		Assert.True(check.code.activeSelf);
		Assert.False(check.upDateG.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void theAppClosingSwitchClosesTheGame()
	{
		startServer("version 1.0.0\nswitches 0 1 0\n");
		openTheMap();

		Assert.Equal(0, gdu.getInt("isCanOpenApplication", 1));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(PlayerPrefs.HasKey("code_open"));
	}

	// The announcements: a version other than the one in the server's data raises the update
	// prompt, from the announcement and from a request.
	[Fact]
	public void aRefusedVersionRaisesTheUpdatePrompt()
	{
		startServer("version 1.0.1\nswitches 1 1 1\n");
		openTheMap();
		CheckIsOpenThing check = find<CheckIsOpenThing>();

		Assert.True(check.upDateG.activeSelf);
		Assert.Equal(CSVDataInfo.GetInstance.TextInfosLanguage[105], check.showLabel.text);

		runner.Run("click CheckIsOpenThing.closeVersion");
		int before = coins();
		signIn();

		Assert.Equal("版本验证失败", find<GlobelUICtrl>().failLabe.text);
		Assert.True(check.upDateG.activeSelf);
		Assert.Equal(before, coins());
	}
}

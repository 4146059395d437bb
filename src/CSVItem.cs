/*
 * Plain data records whose public fields each carry a CSVColumnAttributer naming a table column.
 * The classes hold no logic, so every value comes from whatever fills those fields. ScoreRule
 * holds integer scoring values plus one float, many of them in pairs where an s_-prefixed field
 * sits beside its plain counterpart. LvlInfo holds one level's numbers and strings, including
 * three RequireIntegral thresholds and two differently cased sets of color columns.
 */
using UnityEngine;

/// <summary>
/// Has no fields and an empty constructor, so it carries no data of its own.
/// </summary>
public class CSVItem{
	public CSVItem (){
	}
}
/// <summary>
/// Each attribute argument repeats its field name exactly, so a column name can be read off the
/// field name. multiple is the only float in this class.
/// </summary>
public class ScoreRule {
    [CSVColumnAttributer("removecount")]
    public int removecount;
    [CSVColumnAttributer("singlescore")]
    public int singlescore;
	[CSVColumnAttributer("linkcount")]
	public int linkcount;
	[CSVColumnAttributer("multiple")]
	public float multiple;
    
    /// <summary>
    /// From here most columns come in pairs: the plain name and the same name with an s_ prefix,
    /// both ints. When adding a pair, keep both attribute strings in step with their fields.
    /// </summary>
    [CSVColumnAttributer("hengshu")]
    public int hengshu;
    [CSVColumnAttributer("s_hengshu")]
    public int s_hengshu;

    [CSVColumnAttributer("baozha")]
    public int baozha;
    [CSVColumnAttributer("s_baozha")]
    public int s_baozha;
    
    [CSVColumnAttributer("zuanshi")]
    public int zuanshi;
    [CSVColumnAttributer("s_zuanshi")]
    public int s_zuanshi;

    [CSVColumnAttributer("hengshubaozha")]
    public int hengshubaozha;
    [CSVColumnAttributer("s_hengshubaozha")]
    public int s_hengshubaozha;
    
    [CSVColumnAttributer("hengshuzuanshi")]
    public int hengshuzuanshi;
    [CSVColumnAttributer("s_hengshuzuanshi")]
    public int s_hengshuzuanshi;

    [CSVColumnAttributer("baozhabaozha")]
    public int baozhabaozha;
    [CSVColumnAttributer("s_baozhabaozha")]
    public int s_baozhabaozha;
    
    [CSVColumnAttributer("baozhazuanshi")]
    public int baozhazuanshi;
    [CSVColumnAttributer("s_baozhazuanshi")]
    public int s_baozhazuanshi;
    
    [CSVColumnAttributer("zuanshizuanshi")]
    public int zuanshizuanshi;
    [CSVColumnAttributer("s_zuanshizuanshi")]
    public int s_zuanshizuanshi;
    
    [CSVColumnAttributer("zhangai")]
    public int zhangai;
	
	[CSVColumnAttributer("laolong")]
	public int laolong;
	
	[CSVColumnAttributer("bingkuai")]
	public int bingkuai;
	
	[CSVColumnAttributer("zhadan")]
	public int zhadan;
	
	[CSVColumnAttributer("tukuai")]
	public int tukuai;
	
	[CSVColumnAttributer("shitou")]
	public int shitou;
	[CSVColumnAttributer("xiaoji")]
	public int xiaoji;
	
	[CSVColumnAttributer("zhalan")]
	public int zhalan;
    
	[CSVColumnAttributer("chocolate")]
	public int chocolate;
	
	[CSVColumnAttributer("password")]
	public int password;
}
/// <summary>
/// Unlike ScoreRule, one field here differs from its column: the field LevelInfo is tagged with the
/// lowercase column levelinfo.
/// </summary>
public class LvlInfo {
    [CSVColumnAttributer("levelId")]
    public int levelId;
    [CSVColumnAttributer("ConstSceneID")]
    public int ConstSceneID;
    [CSVColumnAttributer("SW")]
    public int SW;
    [CSVColumnAttributer("SH")]
    public int SH;
    /// <summary>
    /// Red through Blue are float columns with capitalised names. The lowercase red through blue
    /// further down are separate int columns, and the two sets of column strings differ only by
    /// letter case.
    /// </summary>
    [CSVColumnAttributer("Red")]
    public float Red;
    [CSVColumnAttributer("Orange")]
 public float Orange;
    [CSVColumnAttributer("Yellow")]
    public float Yellow;
    [CSVColumnAttributer("Green")]
    public float Green;
    [CSVColumnAttributer("Cyan")]
    public float Cyan;
    [CSVColumnAttributer("Blue")]
    public float Blue;
    [CSVColumnAttributer("limitCondition")]
    public string limitCondition;
    [CSVColumnAttributer("task")]
    public string task;
    /// <summary>
    /// The three thresholds are separate int columns named RequireIntegral, RequireIntegral2 and
    /// RequireIntegral3.
    /// </summary>
    [CSVColumnAttributer("RequireIntegral")]
    public int RequireIntegral;
    [CSVColumnAttributer("RequireIntegral2")]
    public int RequireIntegral2;
    [CSVColumnAttributer("RequireIntegral3")]
    public int RequireIntegral3;
    [CSVColumnAttributer("Condition")]
    public string Condition;
    [CSVColumnAttributer("jifen")]
    public int jifen;
    [CSVColumnAttributer("muxiangzi")]
    public int muxiangzi;
    [CSVColumnAttributer("bingkuai")]
    public int bingkuai;
    [CSVColumnAttributer("baoshizhangai")]
    public int baoshizhangai;
    [CSVColumnAttributer("hengshu")]
    public int hengshu;
    [CSVColumnAttributer("baozha")]
    public int baozha;
    [CSVColumnAttributer("zuanshi")]
    public int zuanshi;
    [CSVColumnAttributer("xiaoji_boy")]
    public int xiaoji_boy;
	 [CSVColumnAttributer("xiaoji_girl")]
	public int xiaoji_girl;
    /// <summary>
    /// zhadan is a string here, although ScoreRule declares its zhadan column as an int. The two
    /// classes describe separate tables, so a shared column name does not imply a shared type.
    /// </summary>
    [CSVColumnAttributer("zhadan")]
    public string zhadan;
    [CSVColumnAttributer("red")]
    public int red;
    [CSVColumnAttributer("orange")]
    public int orange;
    [CSVColumnAttributer("yellow")]
    public int yellow;
    [CSVColumnAttributer("green")]
    public int green;
    [CSVColumnAttributer("cyan")]
    public int cyan;
    [CSVColumnAttributer("blue")]
    public int blue;
    [CSVColumnAttributer("watu")]
    public int watu;
    [CSVColumnAttributer("bianse")]
    public string bianse;
    [CSVColumnAttributer("levelinfo")]
    public string LevelInfo;
    [CSVColumnAttributer("buyinfo")]
    public int buyinfo;
    [CSVColumnAttributer("tubiao")]
    public string tubiao;
	[CSVColumnAttributer("rush")]
	public string rush;
	[CSVColumnAttributer("boss")]
	public string boss;
}

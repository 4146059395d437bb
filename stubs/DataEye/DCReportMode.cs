// Stand-in for the DataEye analytics SDK: the report mode passed to DCAgent.setReportMode.
public enum DCReportMode
{
	DC_DEFAULT
}

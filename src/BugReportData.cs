/*
 * One captured exception record with parsed text, UTC time, device id and upload flag.
 */
using System;
[Serializable]
public class BugReportData  {
	public DateTime time;
	public string errorClass;
	public string errorMessage;
	public string stackTrace;
	public string device;
	public bool uploaded;
}

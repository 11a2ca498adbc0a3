/*
 * Serializable list of captured exception records, filled by BugReportManager.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class BugReport {
	public List<BugReportData> reports;
}

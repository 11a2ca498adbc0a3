/*
 * Captures logged exceptions into the in-memory bugReport while the component is enabled. OnEnable
 * registers HandleLog as Unity's log callback and OnDisable clears it. Awake keeps the object
 * alive across scene loads, and Instance finds the scene object once and caches it.
 */
using UnityEngine;

public class BugReportManager : MonoBehaviour{
    [System.NonSerialized]
    static BugReportManager instance;    
    public string regexString;
    public BugReport bugReport;
    public bool reportBug;
    
    public static BugReportManager Instance () {
        if (instance == null)
            instance = FindObjectOfType(typeof(BugReportManager)) as BugReportManager;
        return instance;
    }    

    public virtual void  OnEnable (){
        Application.RegisterLogCallback(HandleLog);
    }
    
    public virtual void  OnDisable (){
        Application.RegisterLogCallback(null);
    }
    
    public virtual void  HandleLog ( string logString , string stackTrace , LogType type  ){
        if(type == LogType.Exception) {
            string errorClass = null;
            string errorMessage = null;
            // regexString is expected to define named groups errorClass and message; when it does
            // not match, the whole log line becomes errorClass and errorMessage stays null.
            var regex = new System.Text.RegularExpressions.Regex(regexString);
            var match = regex.Match(logString);
            if (match.Success) {
                errorClass = match.Groups["errorClass"].Value;
                errorMessage = match.Groups["message"].Value.Trim();
            } else {
                errorClass = logString;
            }

            
            var data = new BugReportData();
            data.errorClass = errorClass;
            data.errorMessage = errorMessage;
            data.stackTrace = stackTrace;
            data.time = System.DateTime.UtcNow;
            data.uploaded = false;
            data.device = SystemInfo.deviceUniqueIdentifier;
                
            // Each exception appends one record with uploaded false, and bugReport.reports must
            // already exist.
            bugReport.reports.Add(data);
        }
    }
    
    public virtual void  Awake (){
        DontDestroyOnLoad(this);
    }
    
    public virtual void  Start (){
    }
}

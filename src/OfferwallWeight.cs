/*
 * Keeps a default weight plus optional Korean and Japanese overrides and returns the one matching
 * the current language; any override value below 0 means there is no override.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class OfferwallWeight
{
    private int defaultWeight;
    private int KOWeight;
    private int JAWeight;

    public OfferwallWeight() 
    {
        // -1 marks the override as unset, so GetWeight falls back to defaultWeight, which starts
        // at 0.
        KOWeight = -1;
        JAWeight = -1;
    }

    public virtual int GetWeight() 
    {
        // Example: with KOWeight 5, JAWeight -1 and defaultWeight 2, Korean gives 5, while
        // Japanese and every other language give 2.
        LanguageCode languageCode = Language.CurrentLanguage();
        int weight = 0;
        switch(languageCode)
            {
            case LanguageCode.KO:
                if( KOWeight > -1 ) weight = KOWeight;
                else weight = defaultWeight;
                break;
                
            case LanguageCode.JA:
                if( JAWeight > -1 ) weight = JAWeight;
                else weight = defaultWeight;
                break;

            default:
                weight = defaultWeight;
            break;
        }
        return weight; 
    }

    public virtual void SetWeight(Hashtable _hash) 
    {
        // A missing key resets that weight, KO and JA to -1 and Default to 0, so the table
        // replaces all earlier values; a value that Convert.ToInt32 cannot convert throws.
        if(_hash.Contains("KO"))
             KOWeight = System.Convert.ToInt32(_hash["KO"]);
        else
         KOWeight = -1;
 
         if(_hash.Contains("JA"))
             JAWeight = System.Convert.ToInt32(_hash["JA"]);
         else
             JAWeight = -1;
         
        if(_hash.Contains("Default"))
             defaultWeight = System.Convert.ToInt32(_hash["Default"]);
         else
             defaultWeight = 0;
     }

    public virtual void SetWeight(int _default, int _ko, int _jp)
    {
        KOWeight = _ko;
        JAWeight = _jp;
        defaultWeight = _default;
    }
}

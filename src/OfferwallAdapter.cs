/*
 * Base component for offerwall providers. Subclasses override the Unity messages, ShowOfferwall
 * and CheckPoint, which do nothing here, and listeners attach to viewClosed and
 * getRewardSucceeded. Weight calls are passed to an OfferwallWeight that picks a value by UI
 * language.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class OfferwallAdapter : MonoBehaviour
{

    public System.Action viewClosed;
    public System.Action<int> getRewardSucceeded;

    private OfferwallWeight offerwallWeight;

    public OfferwallAdapter()
    {
        // Created in the constructor, so weight calls work before Awake runs.
        offerwallWeight = new OfferwallWeight();
    }

    // Unity messages the adapters override.
    public virtual void Awake() {}
    public virtual void Start() {}
    public virtual void Update() {}
    public virtual void OnEnable() {}
    public virtual void OnDisable() {}
    public virtual void OnApplicationPause(bool pause) {}

    public virtual void ShowOfferwall()
    {

    }

    public virtual void CheckPoint()
    {

    }

    public virtual void SetWeight(Hashtable _hash)
    {
        offerwallWeight.SetWeight(_hash);
    }

    public virtual void SetWeight(int _default, int _ko, int _jp)
    {
        offerwallWeight.SetWeight(_default, _ko, _jp);
    }

    public virtual int GetWeight()
    {
        return offerwallWeight.GetWeight();
    }
}

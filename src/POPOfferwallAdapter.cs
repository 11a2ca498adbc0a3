using UnityEngine;
using System;


[System.Serializable]
public class POPOfferwallAdapter : OfferwallAdapter
{
	public override void Awake ()
	{
	}
	
	// Use this for initialization
	public override void Start ()
	{
		//  플러그인 초기화
		IgaworksUnityPluginAOS.InitPlugin();

		//  서비스 활성화
		IgaworksUnityPluginAOS.Common.startApplication();
		
		//  클라이언트 리워드 이벤트 핸들러 등록
		IgaworksUnityPluginAOS.Common.setClientRewardEventListener();
		
		//  오퍼월 이벤트 핸들러 등록
		IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();
		
		//  이벤트 핸들러 메서드 연결
		IgaworksUnityPluginAOS.OnGetRewardInfo = mOnGetRewardInfo;
		IgaworksUnityPluginAOS.OnDidGiveRewardItemRequestResult = mOnDidGiveRewardItemRequestResult;
		IgaworksUnityPluginAOS.OnClosedOfferwallPage = mOnClosedOfferwallPage;
		
		//  유저 세션 시작
		IgaworksUnityPluginAOS.Common.startSession();
		
		//  유저 식별값 설정
		IgaworksUnityPluginAOS.Common.setUserId(PluginManager.Instance().GetDeviceId());
		
		//  클라이언트 리워드에 대한 리워드 정보 요청
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
	}
		
	public override void OnApplicationPause(bool pauseStatus)
	{
		if( pauseStatus )
		{
			// The session ends on pause and restarts on resume, so pending rewards are requested
			// again each time the app returns.
			IgaworksUnityPluginAOS.Common.endSession();
		}
		else
		{
			//  클라이언트 리워드에 대한 리워드 정보 요청
			IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
			
			//  유저 세션 다시 시작
			IgaworksUnityPluginAOS.Common.startSession();
		}
	}
	
	public override void ShowOfferwall()
	{	
		IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
	}
	
	public override void CheckPoint()
	{
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
	}
	
	public virtual void mOnGetRewardInfo(string campaignkey, string campaignname, string quantity, string cv, string rewardkey)
	{
		//	애드팝콘 캠페인에 대한 리워드 건에 대해 클라이언트에서 리워드 처리 성공 시, 
		//	Common.didGiveReward 메서드를 호출
		//	Common.didGiveReward 메서드 호출 시, OnDidGiveRewarRequestResult 이벤트 핸들러를 통해 호출 결과를 리턴
		
		// Quantity arrives as text; parsing as float then truncating turns "12.0" into 12. The reward
		// is confirmed only once it was passed on, so one that throws or finds no handler stays pending.
		if (getRewardSucceeded != null)
		{
			getRewardSucceeded((int)float.Parse(quantity, System.Globalization.CultureInfo.InvariantCulture));
			IgaworksUnityPluginAOS.Common.didGiveRewardItem(cv, rewardkey);
		}
	}
	
	public virtual void mOnDidGiveRewardItemRequestResult(bool isSuccess, string rewardkey)
	{
	}
	
	public virtual void mOnClosedOfferwallPage()
	{
		//	오퍼월페이지 종료 시, 클라이언트 리워드에 대한 리워드 정보 요청 (리워드 정보를 요청하며, OnGetRewardInfo 핸들러를 통해 결과가 리턴됩니다.) 
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
		
		
		// Pending rewards are requested before the manager is told, so its retry loop follows this
		// request.
		if (viewClosed != null)
			viewClosed();
	}
}

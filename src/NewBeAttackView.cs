/*
 * Panel shown after a lost defence. It refreshes the attack log list it owns, and when
 * HasExitPerfect is set it picks one advice line by comparing the player's guards with the
 * expectation looked up for the current totem level. It also fills its title labels. Adding and
 * removing listeners is passed on to the list, so both are bound and unbound together.
 */
using UnityEngine;


public class NewBeAttackView : APanelBase
{
	#region UI Control Component

	private BeAttackListItem beAttackList;

	private GameObject Button_Close;

	//label
	private UILabel lb_title;
	private UILabel lb_tips;
	private UILabel ConditionTip;

	#endregion

	public NewBeAttackView()
	{
		isFilm = true;
	}

	public static NewBeAttackView Instance
	{
		get { return Singleton<NewBeAttackView>.Instance; }
	}

	public override void Init()
	{
		base.Init();

		Button_Close = UIUtility.Control("Button_Close", m_gameobj);

		ConditionTip = UIUtility.GetComponent<UILabel>(Trans, "ConditionTip");

		beAttackList = new BeAttackListItem();
		beAttackList.setObj(UIUtility.Control("BeAttackLog", m_gameobj));

		lb_title  = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
		lb_tips  = UIUtility.GetComponent<UILabel>(Trans, "Label");
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		UIUtility.BindClickEvent(Button_Close, OnClick);
		beAttackList.AddEventListener();
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		UIUtility.RemoveClickEvent(Button_Close);
		beAttackList.RemoveEventListener();
	}

	public override void Refresh()
	{
		base.Refresh();
		beAttackList.Refresh();

		if (Singleton<UserModel>.Instance.HasExitPerfect)
		{
			// Only the first totem in the list sets the level used as the lookup key.
			int hptLevel = Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Totem)[0].Level;
			int expectedGuardCount = Singleton<TFailureRemindingManager>.Instance.GetItem(hptLevel).expectedGuard;
			int guardLevel = Singleton<TFailureRemindingManager>.Instance.GetItem(hptLevel).expectedGuardLv;
			var allGuard = Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Guard);
			int guardCount = allGuard.Count;
			bool hasLowLevelGuard = false;
			// One guard below the expected level is enough to set the flag.
			allGuard.ForEach(delegate(ElementDataInfo x)
			{
				if (x.Level < guardLevel)
				{
					hasLowLevelGuard = true;
				}
			});
			// The advice has a fixed priority: too few guards comes before low levels, and the
			// layout tip appears only when both checks pass. For example, expecting 3 guards while
			// owning 2 gives the buy tip whatever their levels are.
			if (expectedGuardCount > guardCount)
			{
				UIUtility.Safe_NGUI(ref ConditionTip, StrUtil.GetText("建议购买守卫"));
			}
			else if (hasLowLevelGuard)
			{
				UIUtility.Safe_NGUI(ref ConditionTip, StrUtil.GetText("建议升级守卫"));
			}
			else
			{
				UIUtility.Safe_NGUI(ref ConditionTip, StrUtil.GetText("建议修改布局"));
			}
		}
		else
		{
			// This hides the tip object rather than clearing its text.
			ConditionTip.gameObject.SetActive(false);
		}

		RefreshLabel();
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		CloseUI();
	}


	public override void RefreshLabel()
	{
		base.RefreshLabel();
		UIUtility.Safe_NGUI(ref lb_title, StrUtil.GetText("防守结果"));
		UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("你的家园被入侵了！"));
	}


}

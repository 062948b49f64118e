/*
 * Shows either the daily tasks or the achievements in one grid of TaskItem rows, each with a name
 * and a state label. Every refresh asks the server again for the open tab's list. In the callback
 * it fills the grid from dailyTasks or achievements. Nothing in this file writes those lists, so
 * the grid shows whatever they hold when the callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The task panel: the daily tasks and the achievements, each with its state.</summary>
public class NewTaskView : APanelBase
{
    public List<ActivityStateBean> dailyTasks = new List<ActivityStateBean>();
    public List<ActivityStateBean> achievements = new List<ActivityStateBean>();
    private UIGridGroup<TaskItem> itemGroup;
    /// <summary>
    /// False means the daily tab, which is where the panel starts.
    /// </summary>
    private bool showAchievements;

    public NewTaskView()
    {
        isFilm = true;
    }

    public static NewTaskView Instance
    {
        get { return Singleton<NewTaskView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        itemGroup = new UIGridGroup<TaskItem>();
        itemGroup.setObj(Control("grid"));
        UIUtility.BindClickEvent(Control("Button_Daily"), OnClick);
        UIUtility.BindClickEvent(Control("Button_Achieve"), OnClick);
        UIUtility.BindClickEvent(Control("Button_Close"), OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshCurOpenPage();
    }

    /// <summary>Fetches the open tab's tasks again and shows them.</summary>
    public void RefreshCurOpenPage()
    {
        if (showAchievements)
            Singleton<NetMsgControl>.Instance.RequestAchieveTaskList(() => itemGroup.DefaultRefresh(achievements), null, true);
        else
            Singleton<NetMsgControl>.Instance.RequestDailyTaskShowInfo(() => itemGroup.DefaultRefresh(dailyTasks), null, true);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        // A click on alx closes the panel the same way Button_Close does.
        if (obj.name == "Button_Close" || obj.Equals(alx))
        {
            CloseUI();
            return;
        }
        // Only Button_Achieve selects achievements; any other button that gets here selects the
        // daily tab.
        showAchievements = obj.name == "Button_Achieve";
        RefreshCurOpenPage();
    }
}

/// <summary>A task: its id and state.</summary>
public class TaskItem : AItemBase
{
    private UILabel Label_Name;
    private UILabel Label_State;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_State = UIUtility.GetComponent<UILabel>(Trans, "Label_State");
    }

    public override void Refresh<T>(T data)
    {
        ActivityStateBean task = data as ActivityStateBean;
        // The task's state indexes this array: 0 in progress, 1 claimable, 2 claimed. Any other
        // state is outside the array and throws.
        string[] states = { "进行中", "可领取", "已领取" };
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText("任务{0}", task.id));
        UIUtility.Safe_NGUI(ref Label_State, StrUtil.GetText(states[task.state]));
    }
}

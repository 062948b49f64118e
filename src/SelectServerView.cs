/*
 * Region picker: each of six buttons maps to a fixed key of ConfigServerInfo.id_serverDic. That
 * entry's Area text labels the button, and its CountryCode goes to the callback when the button is
 * clicked, after which the panel closes. RefreshContent must be called before use, because it
 * stores the callback and fills the labels.
 */
using UnityEngine;
using System;

public class SelectServerView : APanelBase
{
	#region UI Control Component

	private GameObject btn_usa;
	private GameObject btn_canada;
	private GameObject btn_china;
	private GameObject btn_tw;
	private GameObject btn_jp;
	private GameObject btn_other;

	private UILabel lb_usa;
	
	private UILabel lb_canada;
	
	private UILabel lb_china;
	
	private UILabel lb_tw;
	
	private UILabel lb_jp;

	private UILabel lb_other;

	/// <summary>
	/// Set by RefreshContent and may be null; then a click only closes the panel.
	/// </summary>
	private Action<string> callback;

	#endregion

	public SelectServerView()
	{
		isFilm = true;
	}
	
	public static SelectServerView Instance
	{
		get { return Singleton<SelectServerView>.Instance; }
	}
	
	public override void Init()
	{
		base.Init();


		btn_usa = UIUtility.BindClickEvent(Trans, "Button_USA", OnClick);
		lb_usa = UIUtility.GetComponent<UILabel>(btn_usa.transform, "Label");

		btn_canada = UIUtility.BindClickEvent(Trans, "Button_Canada", OnClick);
		lb_canada = UIUtility.GetComponent<UILabel>(btn_canada.transform, "Label");

		btn_china = UIUtility.BindClickEvent(Trans, "Button_China", OnClick);
		lb_china = UIUtility.GetComponent<UILabel>(btn_china.transform, "Label");

		btn_tw = UIUtility.BindClickEvent(Trans, "Button_Tw", OnClick);
		lb_tw = UIUtility.GetComponent<UILabel>(btn_tw.transform, "Label");

		btn_jp = UIUtility.BindClickEvent(Trans, "Button_Jp", OnClick);
		lb_jp = UIUtility.GetComponent<UILabel>(btn_jp.transform, "Label");

		btn_other = UIUtility.BindClickEvent(Trans, "Button_Other", OnClick);
		lb_other = UIUtility.GetComponent<UILabel>(btn_other.transform, "Label");
	}


	public void RefreshContent(Action<string> call)
	{
		callback = call;

		// Indexing the dictionary directly throws KeyNotFoundException if a key is missing from
		// the server configuration.
		UIUtility.Safe_NGUI(ref lb_canada, ConfigServerInfo.id_serverDic[201].Area);
		UIUtility.Safe_NGUI(ref lb_usa, ConfigServerInfo.id_serverDic[202].Area);
		UIUtility.Safe_NGUI(ref lb_china, ConfigServerInfo.id_serverDic[101].Area);
		UIUtility.Safe_NGUI(ref lb_jp, ConfigServerInfo.id_serverDic[102].Area);
		UIUtility.Safe_NGUI(ref lb_tw, ConfigServerInfo.id_serverDic[103].Area);
		UIUtility.Safe_NGUI(ref lb_other, ConfigServerInfo.id_serverDic[104].Area);
	}

	public void Selected(int id)
	{
		// Uses the same key as the button's label in RefreshContent, so the code returned matches
		// the text shown. For example, the Canada button uses 201 in both places.
		string code = ConfigServerInfo.id_serverDic[id].CountryCode;
		if(callback != null)
			callback(code);
		CloseUI();
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		// CanClick gates every selection, so a refused click neither calls back nor closes the
		// panel.
		if (!CanClick())
			return;
		if(obj.Equals(btn_usa))
		{
			Selected(202);
		}
		else if(obj.Equals(btn_canada))
		{
			Selected(201);
		}
		else if(obj.Equals(btn_china))
		{
			Selected(101);
		}
		else if(obj.Equals(btn_jp))
		{
			Selected(102);
		}
		else if(obj.Equals(btn_tw))
		{
			Selected(103);
		}
		else if(obj.Equals(btn_other))
		{
			Selected(104);
		}
		
	}
}

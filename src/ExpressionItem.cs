/*
 * A selectable icon: Create instantiates the prefab under a parent, and SetTex assigns id, texture
 * and callback, then wires clicks to SetChosen. A click resets the first chosen item in
 * NewRemindView.Instance.express, marks this item chosen, calls the callback and shows gou.
 */
using UnityEngine;
using System;

public class ExpressionItem : MonoBehaviour
{
	public UITexture tt;
	public int id;
	public bool isChosen = false;
	public GameObject gou;
	Action<ExpressionItem> onChosen;
	
	public void SetTex(int id, string texture, Action<ExpressionItem> cb)
	{
		this.id = id;
		tt.mainTexture = Resources.Load<Texture> ("Texture/" + texture);
		onChosen = cb;
		// Each SetTex call adds another click handler to the same object.
		UIEventListener.Get(gameObject).onClick += SetChosen;
	}
	
	public void SetChosen(GameObject g)
	{
		ExpressionItem chosenItem = null;
		Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
		
		foreach(ExpressionItem item in NewRemindView.Instance.express.Values)
		{
			if(item.isChosen)
			{
				chosenItem = item;
				break;
			}
		}
		if(chosenItem != null)
		{
			chosenItem.Reset();
		}
		
		isChosen = true;
		// SetTex must have run first, so that onChosen is set.
		onChosen(this);
		
		gou.SetActive(isChosen);
		
	}
	
	public void Reset()
	{
		gou.SetActive(false);
		isChosen = false;
	}
	public static ExpressionItem Create(GameObject pre, Transform par)
	{
		ExpressionItem temp = GameObject.Instantiate(pre).GetComponent<ExpressionItem>();
		temp.transform.SetParent(par, false);
		return temp;
	}
}

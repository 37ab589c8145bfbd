// Stand-in for the EZGUI UI kit: buttons, texts, bars, fields and scroll lists as the game's scripts use them (no drawing).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IUIObject { }
public interface IUIListObject : IUIObject { }
public delegate void EZValueChangedDelegate(IUIObject obj);

public struct POINTER_INFO {
	public enum INPUT_EVENT { PRESS, RELEASE }
	public INPUT_EVENT evt;
	public Ray ray;
}

public class SpriteRoot : MonoBehaviour { }

public class AutoSpriteControlBase : SpriteRoot, IUIObject {
	internal EZValueChangedDelegate changed;
	public void SetValueChangedDelegate(EZValueChangedDelegate d) { changed = d; }
}

public class UIButton : AutoSpriteControlBase {
	public MonoBehaviour scriptWithMethodToInvoke;
	// What a tap does: calls the value-changed delegate with the button.
	public void Press() { if (changed != null) changed(this); }
}

public class SpriteText : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public string Text { get { return text; } set { text = value; } }
}

public class UIProgressBar : AutoSpriteControlBase {
	public float Value { get; set; }
}

public class UITextField : AutoSpriteControlBase {
	public string Text { get; set; } = "";
}

public class UIListItemContainer : MonoBehaviour, IUIListObject {
	public object data { get; set; }
	// A descendant by name; a missing one becomes a blank placeholder child.
	GameObject Element(string n) {
		var t = GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x != transform && x.name == n);
		return (t ?? transform.FindChild(n)).gameObject;
	}
	public IUIObject GetElement(string n) {
		var g = Element(n);
		return g.comps.OfType<IUIObject>().FirstOrDefault() ?? (IUIObject)g.GetComponent(typeof(UIButton));
	}
	public SpriteText GetTextElement(string n) { return (SpriteText)Element(n).GetComponent(typeof(SpriteText)); }
	// Elements are looked up by name each time, so there is no list to drop the child from.
	public void RemoveChild(GameObject g) { }
}

// The items are the list's children that hold a list object, in order.
public class UIScrollList : MonoBehaviour {
	List<Component> Items() { return transform.kids.Select(k => k.go.comps.FirstOrDefault(c => c is IUIListObject)).Where(c => c != null).ToList(); }
	public int Count { get { return Items().Count; } }
	public IUIListObject GetItem(int i) { return (IUIListObject)Items()[i]; }
	public IUIListObject CreateItem(GameObject prefab) { return CreateItem(prefab, int.MaxValue); }
	public IUIListObject CreateItem(GameObject prefab, int i) {
		var items = Items();
		var g = (GameObject)Instantiate(prefab);
		var c = g.comps.FirstOrDefault(x => x is IUIListObject) ?? g.AddComponent<UIListItemContainer>();
		g.transform.parent = transform;
		if (i < items.Count) {
			transform.kids.Remove(g.transform);
			transform.kids.Insert(transform.kids.IndexOf(items[i].transform), g.transform);
		}
		return (IUIListObject)c;
	}
	public void RemoveItem(IUIListObject item, bool destroy) {
		var c = (Component)item;
		c.transform.parent = null;
		if (destroy) Destroy(c.gameObject);
	}
	public void ClearList(bool destroy) { foreach (IUIListObject c in Items()) RemoveItem(c, destroy); }
	public void ScrollListTo(float pos) { }
}

public class UIManager : MonoBehaviour {
	static UIManager inst;
	public static UIManager instance { get { if (!inst) inst = new GameObject("UIManager").AddComponent<UIManager>(); return inst; } }
	public IUIObject FocusObject { get; set; }
	public bool DidAnyPointerHitUI() { return false; }
}

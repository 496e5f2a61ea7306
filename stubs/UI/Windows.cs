// Stand-ins for the client's window framework (NPGGUIWndCustom, NPGGUISubWndCustom and its base,
// NPGGUIPrefabSubWndCustom, _ATGGUIWndTabItem<T>, ICustomWndFactory, NPGGUICustomWndMgr): a
// registered window is built by its factory, gets a blank skin (see GUIMonoSkin), is told its
// init is done, and is shown with the param of the queue node that opened it.
using System;
using System.Collections.Generic;
using System.Reflection;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace ALPackage
{
    /// <summary>The client's base of a sub-window on a skin of type T (NPGGUISubWndCustom's base).</summary>
    public abstract class _ATALBasicUISubWnd<T>
    {
        public abstract GameObject getGameObj();
    }
}

public interface ICustomWndFactory
{
    NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer);
}

public abstract class NPGGUIWndCustom
{
    public readonly string assetPath;
    public readonly string objName;
    public readonly EALUIWndLayer layer;

    public GUIMonoSkin wnd { get; private set; }
    public bool isShow { get; private set; }

    public RectTransform rectTransform { get { return wnd?.transform as RectTransform; } }
    public GameObject getGameObj() { return wnd?.gameObject; }

    protected NPGGUIWndCustom(string _assetPath, string _objName, EALUIWndLayer _layer)
    {
        assetPath = _assetPath;
        objName = _objName;
        layer = _layer;
    }

    /// <summary>The framework's part: the skin, then the window's own init.</summary>
    internal void initWnd()
    {
        GameObject go = new GameObject(objName, typeof(RectTransform));
        wnd = go.AddComponent<GUIMonoSkin>();
        wnd.owner = this;
        _onWndInitDoneMG();
    }

    public void showWnd(object _customParam = null)
    {
        isShow = true;
        wnd.gameObject.SetActive(true);
        _onShowWnd(_customParam);
    }

    public void hideWnd()
    {
        if (!isShow)
            return;
        isShow = false;
        wnd.gameObject.SetActive(false);
        _onHideWndMG();
    }

    public void resetWnd() { _onReset(); }
    public void discard() { _onDiscard(); }

    /// <summary>The back button: the window goes back down the queue.</summary>
    public void onClickBackBtn()
    {
        FENTEDOR.NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        _afterClickBackBtn();
    }

    protected virtual void _onWndInitDoneMG() { }
    protected virtual void _afterClickBackBtn() { }
    public virtual string nodeUIView() { return objName; }
    public virtual bool customNodeEnable { get { return true; } }
    public virtual object getShowParam() { return null; }

    protected abstract void _onShowWnd(object _customParam);
    protected abstract void _onHideWndMG();
    protected abstract void _onReset();
    protected abstract void _onDiscard();
}

/// <summary>A window inside another, on a skin that the outer window handed over.</summary>
public abstract class NPGGUISubWndCustom : _ATALBasicUISubWnd<GUIMonoSkin>
{
    public GUIMonoSkin wnd { get; private set; }
    public bool isShow { get; private set; }

    public GameObject gameObject { get { return wnd.gameObject; } }
    public Transform transform { get { return wnd.transform; } }
    public RectTransform rectTransform { get { return wnd.transform as RectTransform; } }
    public GameObject go { get { return wnd?.gameObject; } }
    public override GameObject getGameObj() { return wnd?.gameObject; }

    protected NPGGUISubWndCustom(GUIMonoSkin _wnd)
    {
        wnd = _wnd;
        if (null != _wnd)
            _wnd.owner = this;
    }

    /// <summary>Binds the [Observer] fields to the skin's properties, then the window's own init.</summary>
    public void initWnd()
    {
        if (null == wnd)
            return;
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            ObserverAttribute observer = field.GetCustomAttribute<ObserverAttribute>();
            if (null == observer)
                continue;
            field.SetValue(this, field.FieldType.IsArray
                ? wnd.GetMultipleProperty(observer.name, field.FieldType.GetElementType())
                : wnd.GetSingleProperty(observer.name));
        }
        _onWndInitDone();
    }

    public void showWnd()
    {
        isShow = true;
        wnd?.gameObject.SetActive(true);
        _onShowWnd();
    }

    public void hideWnd()
    {
        isShow = false;
        wnd?.gameObject.SetActive(false);
        _onHideWnd();
    }

    public void resetWnd() { _onReset(); }
    public void discard() { _onDiscard(); }

    protected virtual void _onWndInitDone() { }
    protected virtual void _onShowWnd() { }
    protected virtual void _onHideWnd() { }
    protected virtual void _onReset() { }
    protected virtual void _onDiscard() { }
}

/// <summary>A sub-window loaded from its own prefab (a blank skin) under a parent.</summary>
public abstract class NPGGUIPrefabSubWndCustom
{
    private readonly string _m_sObjName;
    private readonly Transform _m_parent;

    public GUIMonoSkin wnd { get; private set; }
    public bool isLoaded { get { return null != wnd; } }
    public bool isShow { get; private set; }

    public GameObject gameObject { get { return wnd?.gameObject; } }
    public Transform transform { get { return wnd?.transform; } }
    public RectTransform rectTransform { get { return wnd?.transform as RectTransform; } }
    public GameObject go { get { return wnd?.gameObject; } }

    protected NPGGUIPrefabSubWndCustom(string _assetPath, string _objName, Transform _parent)
    {
        _m_sObjName = _objName;
        _m_parent = _parent;
    }

    /// <summary>Loads the prefab (at once here) and calls back.</summary>
    public void load(Action _onLoaded = null)
    {
        if (!isLoaded)
        {
            GameObject go = new GameObject(_m_sObjName, typeof(RectTransform));
            go.transform.SetParent(_m_parent, false);
            wnd = go.AddComponent<GUIMonoSkin>();
            wnd.owner = this;
            _onWndInitDoneMG();
        }
        _onLoaded?.Invoke();
    }

    public void showWnd()
    {
        load();
        isShow = true;
        wnd.gameObject.SetActive(true);
        _onShowWndMG();
    }

    public void hideWnd()
    {
        isShow = false;
        wnd?.gameObject.SetActive(false);
        _onHideWnd();
    }

    public void resetWnd() { _onReset(); }
    public void discard() { _onDiscard(); }

    protected virtual void _onWndInitDoneMG() { }
    protected abstract void _onShowWndMG();
    protected abstract void _onHideWnd();
    protected abstract void _onReset();
    protected abstract void _onDiscard();
}

/// <summary>A tab on a tab skin: a click on the skin selects it.</summary>
public abstract class _ATGGUIWndTabItem<T> where T : GUIMonoSkin
{
    public T wnd { get; private set; }
    public bool isSelected { get; private set; }

    protected _ATGGUIWndTabItem(T _wnd)
    {
        wnd = _wnd;
        if (null != _wnd)
            _wnd.owner = this;
    }

    public void initWnd()
    {
        if (null != wnd)
            ALUGUICommon.combineBtnClick(wnd.gameObject, _onClickSelectButton);
        _onWndInitDoneMG();
    }

    public void setSelected(bool _selected) { isSelected = _selected; }
    public void setSelected(bool _selected, bool _needCallBack) { isSelected = _selected; }

    public void showWnd() { wnd?.gameObject.SetActive(true); _onShowWndMG(); }
    public void hideWnd() { wnd?.gameObject.SetActive(false); _onHideWnd(); }
    public void resetWnd() { _onReset(); }

    public void discard()
    {
        if (null != wnd)
            ALUGUICommon.uncombineBtnClick(wnd.gameObject, _onClickSelectButton);
        _onDiscard();
    }

    protected abstract void _onClickSelectButton(GameObject _go);
    protected virtual void _onWndInitDoneMG() { }
    protected virtual void _onShowWndMG() { }
    protected virtual void _onHideWnd() { }
    protected virtual void _onReset() { }
    protected virtual void _onDiscard() { }
}

/// <summary>The registered windows: asset path and object name to factory; each window is built once.</summary>
public class NPGGUICustomWndMgr
{
    public static readonly NPGGUICustomWndMgr instance = new NPGGUICustomWndMgr();

    private readonly Dictionary<string, ICustomWndFactory> _m_dicFactories = new Dictionary<string, ICustomWndFactory>();
    private readonly Dictionary<string, NPGGUIWndCustom> _m_dicWnds = new Dictionary<string, NPGGUIWndCustom>();

    public void regWnd(string _assetPath, string _objName, ICustomWndFactory _factory)
    {
        _m_dicFactories[_assetPath + "/" + _objName] = _factory;
    }

    public bool isRegistered(string _assetPath, string _objName) { return _m_dicFactories.ContainsKey(_assetPath + "/" + _objName); }

    /// <summary>The window of that path and name, built and inited on first use; null when none is registered.</summary>
    public NPGGUIWndCustom getWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
    {
        string key = _assetPath + "/" + _objName;
        NPGGUIWndCustom wnd;
        if (_m_dicWnds.TryGetValue(key, out wnd))
            return wnd;
        ICustomWndFactory factory;
        if (!_m_dicFactories.TryGetValue(key, out factory))
            return null;
        wnd = factory.createWnd(_assetPath, _objName, _layer);
        wnd.initWnd();
        _m_dicWnds[key] = wnd;
        return wnd;
    }
}

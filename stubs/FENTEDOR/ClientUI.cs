// Stand-ins for the client's small UI services that the hotfix calls: the centre tip and gain
// tip (_AT_AdditionUIScene<T>), the reconnecting mask (MGGame), the marquee (HorseLampMgr) and
// the translations (TextTranslate). What they would show is kept in shown, where the host side
// reads it.
using System.Collections.Generic;
using System.Linq;

public class _AT_AdditionUIScene<T> where T : new()
{
    public static T instance { get { return WCGSingleton<T>.instance; } }

    /// <summary>Each text shown, in order.</summary>
    public static readonly List<string> shown = new List<string>();
}

public class GUIAddSceneCenterTip : _AT_AdditionUIScene<GUIAddSceneCenterTip>
{
    public void showErrorInfo(int _errCode) { shown.Add("error " + _errCode); }
    public void showTextInfo(string _text) { shown.Add(_text); }
    public void showTextTranslate(string _text) { shown.Add(_text); }
}

public class GUIAddSceneGainTips : _AT_AdditionUIScene<GUIAddSceneGainTips>
{
    public void showTip(string _text) { shown.Add(_text); }
    public void showTip(GSpriteIndex _icon, string _text, long _count) { shown.Add(_text + " " + _count); }
}

/// <summary>No translations here: a text is its key followed by its arguments.</summary>
public class TextTranslate
{
    public static TextTranslate instance { get { return WCGSingleton<TextTranslate>.instance; } }

    public string getLanguage(string _key, params object[] _args)
    {
        return string.Join(" ", new[] { _key }.Concat((_args ?? new object[0]).Select(_a => _a?.ToString())));
    }
}

namespace FENTEDOR
{
    public class MGGame
    {
        public static MGGame instance { get { return WCGSingleton<MGGame>.instance; } }

        /// <summary>The request whose reply the mask waits for, or null.</summary>
        public string reconnecting;
        public bool? hotfixDataInitResult;
        public bool isInTutorial;

        /// <summary>The main camera mono (the UI camera and the full-screen canvas).</summary>
        public MGMainCameraMono mainCamera { get { return ALPackage._AALMonoMain.instance as MGMainCameraMono; } }

        public void openAddSceneReconnecting(int _mainOrder, int _subOrder, float _delay, float _timeout) { reconnecting = _mainOrder + "/" + _subOrder; }
        public void closeAddSceneReconnecting(int _mainOrder, int _subOrder) { reconnecting = null; }
        public void aftInitHotfixData(bool _isAllInitDone) { hotfixDataInitResult = _isAllInitDone; }

        /// <summary>The mask shown by a window itself (not waiting for one request).</summary>
        public void showReconnecting(float _timeout) { reconnecting = "wnd"; }
        public void quitReconnecting() { reconnecting = null; }

        /// <summary>Brings an asset bundle up to date; here every bundle is there, so it reports success at once.</summary>
        public void updateRes(ALPackage._AALResourceCore _resCore, string _assetPath, System.Action _onSuc, System.Action _onFail) { _onSuc?.Invoke(); }
    }

    public class HorseLampInfo
    {
        public string text;
    }

    public class HorseLampMgr
    {
        public static readonly HorseLampMgr instance = new HorseLampMgr();

        public List<HorseLampInfo> msgList;

        public void initData(List<HorseLampInfo> _msgList) { msgList = _msgList; }

        public void addMsgAndTryShowWnd(string _text) { msgList.Add(new HorseLampInfo { text = _text }); }
    }
}

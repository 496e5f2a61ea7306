/*
 * Declares a window whose fields are filled from its GUIMonoSkin by property name once
 * initialisation finishes. Nested classes mirror nested skins: go_manigan is one child skin, and
 * maniganListInner and maniganList are arrays of child skins, each with its own blabla skin.
 * Object references are read with GetSingleProperty or GetMultipleProperty plus an as-cast.
 * Scalars come from the typed int, float, bool and string getters. The factory class builds the
 * window from an asset path, object name and layer.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using FENTEDOR;
    using FENTEDOR.CustomUI;
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
#pragma warning disable 0108
#pragma warning disable 0114
#pragma warning restore 0108

    public class GUIWndActivityExample : NPGGUIWndCustom
    {
        /// <summary>
        /// 建造
        /// </summary>
        [Observer("btn_build")]
        public GameObject btn_build;

        /// <summary>
        /// 文本
        /// </summary>
        [Observer("text_height")]
        public TextEx text_height;

        /// <summary>
        /// 图片
        /// </summary>
        [Observer("image_level")]
        public Image image_level;

        /// <summary>
        /// Holds the values read from the go_manigan child skin, including its own list of entry
        /// skins.
        /// </summary>
        public class go_manigan_Class
        {
            [Observer("inner1")]
            public TextEx inner1;
            [Observer("goListInner")]
            public RectTransform[] goListInner;
            /// <summary>
            /// One instance per skin in go_manigan's maniganListInner array.
            /// </summary>
            public class maniganListInner_Class
            {
                [Observer("manigan")]
                public GameObject manigan;
                /// <summary>
                /// Filled from the blabla skin of one maniganListInner entry.
                /// </summary>
                public class blabla_Class
                {
                    [Observer("goBla")]
                    public GameObject goBla;
                    [Observer("mulBla", typeof(UnityEngine.Object))]
                    public UnityEngine.Object[] mulBla;
                    [Observer("intBla")]
                    public int intBla;
                    [Observer("floatBla")]
                    public float floatBla;
                    [Observer("boolBla")]
                    public bool boolBla;
                    [Observer("stringBla")]
                    public string stringBla;
                }
                [Observer("blabla", 1)]
                public go_manigan_Class.maniganListInner_Class.blabla_Class blabla;
                [Observer("intManigan")]
                public int intManigan;
                [Observer("floatManigan")]
                public float floatManigan;
                [Observer("boolManigan")]
                public bool boolManigan;
                [Observer("stringManigan")]
                public string stringManigan;
            }
            [Observer("maniganListInner", typeof(maniganListInner_Class))]
            public maniganListInner_Class[] maniganListInner;
            [Observer("intInner")]
            public int intInner;
            [Observer("floatInner")]
            public float floatInner;
            [Observer("boolInner")]
            public bool boolInner;
            [Observer("stringInner")]
            public string stringInner;
        }

        [Observer("go_manigan", typeof(go_manigan_Class))]
        public go_manigan_Class go_manigan;

        /// <summary>
        /// One instance per skin in the window's maniganList array; it has the same shape as
        /// maniganListInner_Class but declares its own blabla_Class.
        /// </summary>
        public class maniganList_Class
        {
            [Observer("manigan")]
            public GameObject manigan;
            public class blabla_Class
            {
                [Observer("goBla")]
                public GameObject goBla;
                [Observer("mulBla", typeof(UnityEngine.Object))]
                public UnityEngine.Object[] mulBla;
                [Observer("intBla")]
                public int intBla;
                [Observer("floatBla")]
                public float floatBla;
                [Observer("boolBla")]
                public bool boolBla;
                [Observer("stringBla")]
                public string stringBla;
            }
            [Observer("blabla", 1)]
            public blabla_Class blabla;
            [Observer("intManigan")]
            public int intManigan;
            [Observer("floatManigan")]
            public float floatManigan;
            [Observer("boolManigan")]
            public bool boolManigan;
            [Observer("stringManigan")]
            public string stringManigan;
        }

        [Observer("maniganList", typeof(maniganList_Class))]
        public maniganList_Class[] maniganList;

        [Observer("int1")]
        public int int1;

        [Observer("float1")]
        public float float1;

        [Observer("bool1")]
        public bool bool1;

        [Observer("string1")]
        public string string1;
        /// <summary>
        /// Passes the asset path, object name and layer to the base window; the layer defaults to
        /// NormalLayer.
        /// </summary>
        public GUIWndActivityExample(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.NormalLayer) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// The show, hide, reset and discard hooks do nothing; this window only binds data in
        /// _onWndInitDoneMG.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
        }
        protected override void _onHideWndMG()
        {
        }
        protected override void _onReset()
        {
        }
        protected override void _onDiscard()
        {
        }
        protected override void _onWndInitDoneMG()
        {
            // The base init hook runs before any property is read from base.wnd.
            base._onWndInitDoneMG();
            this.btn_build = base.wnd.GetSingleProperty("btn_build") as GameObject;
            this.text_height = base.wnd.GetSingleProperty("text_height") as TextEx;
            this.image_level = base.wnd.GetSingleProperty("image_level") as Image;
            // The window skin must expose go_manigan as a GUIMonoSkin; otherwise the as-cast gives
            // null and the next dereference throws.
            var _GUIMonoSkin = base.wnd.GetSingleProperty("go_manigan") as GUIMonoSkin;
            this.go_manigan = new go_manigan_Class();
            this.go_manigan.inner1 = _GUIMonoSkin.GetSingleProperty("inner1") as TextEx;
            // The as-cast yields null if the returned object is not a RectTransform array.
            this.go_manigan.goListInner = _GUIMonoSkin.GetMultipleProperty("goListInner", typeof(RectTransform)) as RectTransform[];
            var _aGUIMonoSkin = _GUIMonoSkin.GetMultipleProperty("maniganListInner", typeof(GUIMonoSkin)) as GUIMonoSkin[];
            // The array length follows the skin count; an empty list gives an empty array and the
            // loop body never runs. A null result from the cast would throw on Length.
            go_manigan.maniganListInner = new GUIWndActivityExample.go_manigan_Class.maniganListInner_Class[_aGUIMonoSkin.Length];
            for (int i = 0; i < _aGUIMonoSkin.Length; i++)
            {
                go_manigan.maniganListInner[i] = new GUIWndActivityExample.go_manigan_Class.maniganListInner_Class();
                go_manigan.maniganListInner[i].manigan = _aGUIMonoSkin[i].GetSingleProperty("manigan") as GameObject;
                // blabla and every scalar below are read from the entry's own skin, so each entry
                // in this loop gets its own values.
                _GUIMonoSkin = _aGUIMonoSkin[i].GetSingleProperty("blabla") as GUIMonoSkin;
                go_manigan.maniganListInner[i].blabla = new GUIWndActivityExample.go_manigan_Class.maniganListInner_Class.blabla_Class();
                go_manigan.maniganListInner[i].blabla.goBla = _GUIMonoSkin.GetSingleProperty("goBla") as GameObject;
                go_manigan.maniganListInner[i].blabla.mulBla = _GUIMonoSkin.GetMultipleProperty("mulBla", typeof(UnityEngine.Object)) as UnityEngine.Object[];
                go_manigan.maniganListInner[i].blabla.intBla = _GUIMonoSkin.GetSingleIntProperty("intBla");
                go_manigan.maniganListInner[i].blabla.floatBla = _GUIMonoSkin.GetSingleFloatProperty("floatBla");
                go_manigan.maniganListInner[i].blabla.boolBla = _GUIMonoSkin.GetSingleBoolProperty("boolBla");
                go_manigan.maniganListInner[i].blabla.stringBla = _GUIMonoSkin.GetSingleStringProperty("stringBla");
                go_manigan.maniganListInner[i].intManigan = _aGUIMonoSkin[i].GetSingleIntProperty("intManigan");
                go_manigan.maniganListInner[i].floatManigan = _aGUIMonoSkin[i].GetSingleFloatProperty("floatManigan");
                go_manigan.maniganListInner[i].boolManigan = _aGUIMonoSkin[i].GetSingleBoolProperty("boolManigan");
                go_manigan.maniganListInner[i].stringManigan = _aGUIMonoSkin[i].GetSingleStringProperty("stringManigan");
            }
            // Scalar values for the nested class are read from its child skin.
            _GUIMonoSkin = base.wnd.GetSingleProperty("go_manigan") as GUIMonoSkin;
            // The line above fetches go_manigan again because the loop overwrote _GUIMonoSkin with
            // each entry's blabla skin. Without the refetch, these four reads would hit the last
            // blabla skin; with an empty list the variable still held go_manigan.
            go_manigan.intInner = _GUIMonoSkin.GetSingleIntProperty("intInner");
            go_manigan.floatInner = _GUIMonoSkin.GetSingleFloatProperty("floatInner");
            go_manigan.boolInner = _GUIMonoSkin.GetSingleBoolProperty("boolInner");
            go_manigan.stringInner = _GUIMonoSkin.GetSingleStringProperty("stringInner");
            // The array variable is reused for the window-level maniganList, which is read
            // directly from base.wnd, not from go_manigan.
            _aGUIMonoSkin = base.wnd.GetMultipleProperty("maniganList", typeof(GUIMonoSkin)) as GUIMonoSkin[];
            maniganList = new GUIWndActivityExample.maniganList_Class[_aGUIMonoSkin.Length];
            for (int i = 0; i < _aGUIMonoSkin.Length; i++)
            {
                maniganList[i] = new GUIWndActivityExample.maniganList_Class();
                maniganList[i].manigan = _aGUIMonoSkin[i].GetSingleProperty("manigan") as GameObject;
                // As in the loop above, blabla comes from the entry's skin, not from the window
                // skin.
                _GUIMonoSkin = _aGUIMonoSkin[i].GetSingleProperty("blabla") as GUIMonoSkin;
                maniganList[i].blabla = new GUIWndActivityExample.maniganList_Class.blabla_Class();
                maniganList[i].blabla.goBla = _GUIMonoSkin.GetSingleProperty("goBla") as GameObject;
                maniganList[i].blabla.mulBla = _GUIMonoSkin.GetMultipleProperty("mulBla", typeof(UnityEngine.Object)) as UnityEngine.Object[];
                maniganList[i].blabla.intBla = _GUIMonoSkin.GetSingleIntProperty("intBla");
                maniganList[i].blabla.floatBla = _GUIMonoSkin.GetSingleFloatProperty("floatBla");
                maniganList[i].blabla.boolBla = _GUIMonoSkin.GetSingleBoolProperty("boolBla");
                maniganList[i].blabla.stringBla = _GUIMonoSkin.GetSingleStringProperty("stringBla");
                maniganList[i].intManigan = _aGUIMonoSkin[i].GetSingleIntProperty("intManigan");
                maniganList[i].floatManigan = _aGUIMonoSkin[i].GetSingleFloatProperty("floatManigan");
                maniganList[i].boolManigan = _aGUIMonoSkin[i].GetSingleBoolProperty("boolManigan");
                maniganList[i].stringManigan = _aGUIMonoSkin[i].GetSingleStringProperty("stringManigan");
            }
            // Top-level scalars are read last, straight from the window skin.
            this.int1 = base.wnd.GetSingleIntProperty("int1");
            this.float1 = base.wnd.GetSingleFloatProperty("float1");
            this.bool1 = base.wnd.GetSingleBoolProperty("bool1");
            this.string1 = base.wnd.GetSingleStringProperty("string1");
        }
    }

    /// <summary>
    /// Builds a GUIWndActivityExample with the given path, name and layer and returns it as an
    /// NPGGUIWndCustom.
    /// </summary>
    public class GUIWndActivityExample_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndActivityExample(_assetPath, _objName, _layer);
        }
    }
}

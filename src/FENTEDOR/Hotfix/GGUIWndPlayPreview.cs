/*
 * A paged horizontal preview window. Each entry in goPreviewList is one page of an MGScrollRect,
 * and the window keeps a current page index. It eases the scroll toward that page's normalized
 * position every frame, and it shows left/right buttons and one indicator circle to match the
 * page. Page positions are built once in _onWndInitDoneMG. Button clicks and drag ends pick a new
 * index and target, then the per-frame tick eases the scroll there and refreshes the buttons and
 * circles. The tick task starts on show and is disabled on hide and on discard.
 */
namespace FENTEDOR.Hotfix
{
    using System.Collections.Generic;
    using ALPackage;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class GGUIWndPlayPreview_Factory : ICustomWndFactory
    {
        /// <summary>
        /// Returns a new GGUIWndPlayPreview for the given asset path, object name and layer,
        /// through the ICustomWndFactory interface.
        /// </summary>
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GGUIWndPlayPreview(_assetPath, _objName, _layer);
        }
    }

    public class GGUIWndPlayPreview : NPGGUIWndCustom
    {
        public GameObject btnClose;

        public GameObject btnLeft;

        public GameObject btnRight;

        public MGScrollRect scRect;

        public GameObject btnDrag;

        public HorizontalLayoutGroup hLayout;

        public GameObject[] goPreviewList;

        public GameObject[] goCircleList;

        /// <summary>
        /// Rate per second at which the easing factor in _tickUpdate grows; read from the window's
        /// fSpeed property.
        /// </summary>
        public float fSpeed;

        /// <summary>
        /// Total horizontal drag, as the sum of pointer delta.x, past which a drag that ends
        /// nearest its starting page still turns one page; no window property sets it.
        /// </summary>
        public float moveDistanceToNext;

        /// <summary>
        /// Current page, used as an index into _m_lPosList and goCircleList; 0 is the first page.
        /// </summary>
        private int _m_iCurIndex;

        private List<float> _m_lPosList = new List<float>();

        private float _m_fStartDragHorizontal;

        /// <summary>
        /// Normalized position the tick eases toward.
        /// </summary>
        private float _m_fTargetHorizontal;

        /// <summary>
        /// While true the tick leaves the scroll alone. It is set during a drag and also after the
        /// scroll settles on its target, so it also means that no easing is running.
        /// </summary>
        private bool _m_bIsDrag;

        /// <summary>
        /// Seconds since the current easing began; reset to 0 whenever a new target is chosen, so
        /// each easing starts slowly again.
        /// </summary>
        private float _m_fStartTime;

        private ALCommonEnableTaskController _m_aTickTask;

        /// <summary>
        /// Sum of delta.x over the current drag; positive means the pointer moved right.
        /// </summary>
        private float _m_fMoveDistance;

        public GGUIWndPlayPreview(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.WND_FRONT) : base(_monoAssetPath, _monoObjName, _layer)
        {

        }

        protected override void _onShowWnd(object _customParam)
        {
            _m_iCurIndex = 0;
            if (null != scRect)
            {
                scRect.horizontalNormalizedPosition = 0;
            }
            _refreshWnd();
            // Runs _tickUpdate every frame; the controller is kept so hide and discard can disable
            // it.
            _m_aTickTask = MGTask.tickInUpdate(_tickUpdate, 0f, false);
        }

        protected override void _onHideWndMG()
        {
            _m_aTickTask.setDisable();
        }

        protected override void _onReset()
        {
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            btnLeft = base.wnd.GetSingleProperty("btnLeft") as GameObject;
            btnRight = base.wnd.GetSingleProperty("btnRight") as GameObject;
            scRect = base.wnd.GetSingleProperty("scRect") as MGScrollRect;
            goPreviewList = base.wnd.GetMultipleProperty("goPreviewList", typeof(GameObject)) as GameObject[];
            goCircleList = base.wnd.GetMultipleProperty("goCircleList", typeof(GameObject)) as GameObject[];
            fSpeed = base.wnd.GetSingleFloatProperty("fSpeed");
            btnClose = base.wnd.GetSingleProperty("btnClose") as GameObject;
            btnDrag = base.wnd.GetSingleProperty("btnDrag") as GameObject;
            MGUtil.combineBtnClick(btnLeft, _onClickLeft);
            MGUtil.combineBtnClick(btnRight, _onClickRight);
            MGUtil.combineBtnClick(btnClose, _obj => onClickBackBtn());
            // Each drag event goes to _onDrag, which forwards it to the scroll rect so the content
            // follows the pointer.
            ALUGUICommon.combineDrag(btnDrag, _onDrag);
            // One normalized scroll position a page, 0 for the first and 1 for the last.
            _m_lPosList.Clear();
            // With no preview list, the list stays empty. Example: 3 pages give 0, 0.5 and 1; a
            // single page gives just 0, which avoids dividing by zero.
            int count = (goPreviewList == null) ? 0 : goPreviewList.Length;
            for (int i = 0; i < count; i++)
            {
                _m_lPosList.Add(count > 1 ? (float)i / (count - 1) : 0f);
            }
        }

        protected override void _onDiscard()
        {
            _m_aTickTask.setDisable();
        }

        private void _onClickLeft(GameObject _obj)
        {
            _m_iCurIndex--;
            _switchPage(_m_iCurIndex);
        }

        private void _onClickRight(GameObject _obj)
        {
            _m_iCurIndex++;
            _switchPage(_m_iCurIndex);
        }

        private void _switchPage(int _index)
        {
            // Starts a new easing toward the page's stored position. Clearing _m_bIsDrag lets the
            // tick move the scroll, and the buttons and circles refresh now and again when the
            // scroll settles.
            _m_fTargetHorizontal = _m_lPosList[_index];
            _m_bIsDrag = false;
            _m_fStartTime = 0;
            _refreshWnd();
        }

        private void _onBeginDrag(PointerEventData _data)
        {
            // Stops any easing, records the starting position and clears the distance for a new
            // drag.
            _m_bIsDrag = true;
            _m_fStartDragHorizontal = scRect.horizontalNormalizedPosition;
            _m_fMoveDistance = 0;
        }

        private void _onDrag(PointerEventData _data)
        {
            scRect.OnDrag(_data);
            _m_fMoveDistance += _data.delta.x;
        }

        private void _onEndDrag(PointerEventData _data)
        {
            float curHorizontalPos = scRect.horizontalNormalizedPosition;

            // Finds the page whose stored position is nearest the current scroll; ties keep the
            // lower index. Example: with positions 0, 0.5, 1 and the scroll at 0.3, the distances
            // are 0.3, 0.2 and 0.7, so page 1 is chosen.
            int lastIndex = 0;
            float min = Mathf.Abs(_m_lPosList[lastIndex] - curHorizontalPos);
            for (int i = 1; i < _m_lPosList.Count; i++)
            {
                float dis = Mathf.Abs(_m_lPosList[i] - curHorizontalPos);
                if (dis < min)
                {
                    lastIndex = i;
                    min = dis;
                }
            }

            // If the nearest page is the one the drag started on, a long enough drag still turns
            // one page, clamped to the first and last page; otherwise the nearest page wins.
            if (_m_iCurIndex == lastIndex)
            {
                if (_m_lPosList != null)
                {
                    // A rightward drag (positive) goes to the previous page; a leftward one goes
                    // to the next page.
                    if (_m_fMoveDistance > moveDistanceToNext)
                    {
                        _m_iCurIndex = Mathf.Clamp(_m_iCurIndex - 1, 0, _m_lPosList.Count - 1);
                    }
                    else if (_m_fMoveDistance < -moveDistanceToNext)
                    {
                        _m_iCurIndex = Mathf.Clamp(_m_iCurIndex + 1, 0, _m_lPosList.Count - 1);
                    }
                }
            }
            else
            {
                _m_iCurIndex = lastIndex;
            }

            // Sets up easing like _switchPage, but the buttons and circles refresh only once the
            // tick reaches the target.
            _m_fTargetHorizontal = _m_lPosList[_m_iCurIndex];
            _m_bIsDrag = false;
            _m_fStartTime = 0;
        }

        private void _tickUpdate()
        {
            // The lerp factor is elapsed time times fSpeed, applied from the current position each
            // frame, so movement speeds up; once the factor reaches 1, Mathf.Lerp lands on the
            // target. Example: fSpeed 2 at 0.25 s gives a factor of 0.5, which halves the gap that
            // frame.
            if (!_m_bIsDrag)
            {
                _m_fStartTime += Time.deltaTime;
                float lerp = _m_fStartTime * fSpeed;
                scRect.horizontalNormalizedPosition = Mathf.Lerp(scRect.horizontalNormalizedPosition, _m_fTargetHorizontal, lerp);
                // Within 0.001 of the target the scroll snaps exactly and the window refreshes;
                // setting _m_bIsDrag then makes later ticks do nothing until a new target is set.
                if (Mathf.Abs(scRect.horizontalNormalizedPosition - _m_fTargetHorizontal) < 0.001f)
                {
                    scRect.horizontalNormalizedPosition = _m_fTargetHorizontal;
                    _refreshWnd();
                    _m_bIsDrag = true;
                }
            }
        }

        private void _refreshWnd()
        {
            _refreshLeftRightBtn();
            _refreshCircle();
        }

        private void _refreshCircle()
        {
            if (goCircleList != null)
            {
                for (int i = 0; i < goCircleList.Length; i++)
                {
                    // Only the circle whose index equals the current page is shown; an index
                    // outside the array shows none.
                    ALUGUICommon.setGameObjEnable(goCircleList[i], i == _m_iCurIndex);
                }
            }
        }

        private void _refreshLeftRightBtn()
        {
            // The left button hides on page 0; the right button shows only before the last page
            // and stays hidden when there is no preview list.
            ALUGUICommon.setGameObjEnable(btnLeft, _m_iCurIndex != 0);
            ALUGUICommon.setGameObjEnable(btnRight, goPreviewList != null && _m_iCurIndex < goPreviewList.Length - 1);
        }
    }
}

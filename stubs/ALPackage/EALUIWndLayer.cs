// Stand-in for the client's window layers (ALPackage.EALUIWndLayer): only the order of windows on
// screen, which nothing draws here. Spellings of one layer share one value.
namespace ALPackage
{
    public enum EALUIWndLayer
    {
        Bottom = 0, bottom = 0, GUI_TEXTRUE_BASE = 0, U3D_MODEL = 0, eFullScreen1 = 0,
        NORMAL = 1, NORMAL_LAYER = 1, NormalLayer = 1, WndLayerNormal = 1, ELNormal = 1, GlobalNormal = 1, UI_LAYER_NORMAL = 1,
        Layer_N = 1, Basic = 1, BASIC_DIALOG = 1, WND = 1, WINDOW = 1, B_WINDOW_LAYER = 1, WindowLayer_2 = 1, mgSecondWnd = 1,
        Common = 1, EWL_CommonUI = 1, Container = 1, Middle = 1, EMIDDLE = 1, ELayer_Mid = 1, REG_UI_SCREEN_CUSTOM_LAYER = 1,
        REG_UI_SCREEN_MAX_CUSTOM_LAYER = 1, FOUR_LEADER_LAYER_NEW_SELF = 1, THREE_SETUP_LAYER = 1, FUNCTION = 1, MENU_COMMON = 1,
        LAYER_WIND = 1, SAME = 1, EUWL_5 = 1,
        POPUP = 2, EPOPUP = 2, UI_LAYER_POPUP = 2, POP = 2, POPWND = 2, POP_WND_1 = 2, TipDlg = 2, WND_LAYER_TIP = 2, MSGBox = 2,
        MSG = 2, ELDialog4 = 2, l5_dialog = 2,
        TOP = 3, Top = 3, TOP_LAYER = 3, TOP_NORMAL = 3, ELayer_TopMost = 3, E_UI_WND_LAYER_TOP_FIRST = 3, E_UI_WND_LAYER_TOP_THIRD = 3,
        WND_FRONT = 3, LAYER_FRONT = 3, SERVER = 3, l7_service = 3,
    }
}

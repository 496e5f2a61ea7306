/*
 * Creates a GUIWndFruitBuy window from an asset path, object name and layer for the custom window
 * system.
 */
using ALPackage;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// 窗口的工厂类
	/// </summary>
	public class GUIWndFruitBuy_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndFruitBuy(_assetPath, _objName, _layer);
		}
	}
}

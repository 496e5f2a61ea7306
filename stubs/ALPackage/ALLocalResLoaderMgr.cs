// Stand-in for the client's editor-only local loader (ALPackage.ALLocalResLoaderMgr). The
// stand-in engine is never the editor, so the tables never take this path; it loads through the
// resource core all the same.
using System;

namespace ALPackage
{
    public class ALLocalResLoaderMgr
    {
        public static readonly ALLocalResLoaderMgr instance = new ALLocalResLoaderMgr();

        public void loadTextAsset(string _assetPath, string _objName, Action<bool, ALAssetBundleObj> _delegate, object _processDelegate, Action<UnityEngine.Object> _objDelegate, _AALResourceCore _resCore)
        {
            _resCore.loadAsset(_assetPath, (_isSuc, _bundle) => _objDelegate?.Invoke(_isSuc ? _bundle.load(_objName) : null), _processDelegate);
        }
    }
}

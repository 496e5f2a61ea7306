// Stand-in for the client's asset-bundle loader (ALPackage._AALResourceCore, ALAssetBundleObj).
// Here a table bundle is a folder under rootFolder and an object in it is <objName>.txt, loaded
// as a TextAsset; a UI bundle (a core made with uiPrefabs) is art, so each object in it is a
// blank prefab with a skin.
using System;
using System.IO;
using UnityEngine;

namespace ALPackage
{
    public class _AALResourceCore
    {
        /// <summary>Set by the host side: the folder that holds the bundles.</summary>
        public string rootFolder = ".";
        /// <summary>True for a core of UI prefabs.</summary>
        public bool uiPrefabs;

        public void loadAsset(string _assetPath, Action<bool, ALAssetBundleObj> _delegate, object _processDelegate)
        {
            if (uiPrefabs)
            {
                _delegate?.Invoke(true, new ALAssetBundleObj(null));
                return;
            }
            string folder = Path.Combine(rootFolder, _assetPath);
            bool exists = Directory.Exists(folder);
            _delegate?.Invoke(exists, exists ? new ALAssetBundleObj(folder) : null);
        }
    }

    public class ALAssetBundleObj
    {
        private readonly string _m_sFolder;

        public ALAssetBundleObj(string _folder)
        {
            _m_sFolder = _folder;
        }

        public UnityEngine.Object load(string _objName)
        {
            if (null == _m_sFolder)
            {
                GameObject prefab = new GameObject(_objName, typeof(RectTransform));
                prefab.AddComponent<FENTEDOR.CustomUI.GUIMonoSkin>();
                return prefab;
            }
            string file = Path.Combine(_m_sFolder, _objName + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = _objName } : null;
        }
    }
}

// Stand-in for the client's asset-bundle loader (ALPackage._AALResourceCore, ALAssetBundleObj).
// Here a bundle is a folder under rootFolder and an object in it is <objName>.txt, loaded as a
// TextAsset.
using System;
using System.IO;
using UnityEngine;

namespace ALPackage
{
    public class _AALResourceCore
    {
        /// <summary>Set by the host side: the folder that holds the bundles.</summary>
        public string rootFolder = ".";

        public void loadAsset(string _assetPath, Action<bool, ALAssetBundleObj> _delegate, object _processDelegate)
        {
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
            string file = Path.Combine(_m_sFolder, _objName + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = _objName } : null;
        }
    }
}

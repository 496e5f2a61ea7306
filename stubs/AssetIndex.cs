// Stand-ins for the client's asset references (GActorIndex, GSpriteIndex, GTextureIndex,
// CommonAssetPathInfo): the names of art that the stand-in engine does not load.
public class GActorIndex : BasicResIndexInfo
{
    public string actorName;

    public GActorIndex(string _actorName) { actorName = _actorName; }

    /// <summary>An actor written as its main and sub id: named "mainId_subId".</summary>
    public GActorIndex(int _mainId, int _subId) : this(_mainId + "_" + _subId) { }

    public override string ToString() { return actorName; }
}

public class GSpriteIndex
{
    public string spriteName;
    public string atlasName;

    public GSpriteIndex() { }
    public GSpriteIndex(string _spriteName) { spriteName = _spriteName; }
    public GSpriteIndex(string _spriteName, string _atlasName) { spriteName = _spriteName; atlasName = _atlasName; }

    public void ParseFromString(string _str) { spriteName = _str; }

    public override string ToString() { return spriteName; }
}

public class GTextureIndex
{
    public string textureName;
    public string folderName;

    public GTextureIndex() { }
    public GTextureIndex(string _textureName, string _folderName) { textureName = _textureName; folderName = _folderName; }

    public void ParseFromString(string _str) { textureName = _str; }

    public override string ToString() { return textureName; }
}

/// <summary>An asset written as "assetPath:objName".</summary>
public class CommonAssetPathInfo
{
    public string assetPath;
    public string objName;

    public string wndObjName { get { return objName; } }

    public CommonAssetPathInfo() { }
    public CommonAssetPathInfo(string _assetPath, string _objName) { assetPath = _assetPath; objName = _objName; }

    public static CommonAssetPathInfo readFromStr(string _str)
    {
        if (string.IsNullOrEmpty(_str))
            return null;
        string[] parts = _str.Split(':');
        return new CommonAssetPathInfo { assetPath = parts[0], objName = parts.Length > 1 ? parts[1] : "" };
    }

    public override string ToString() { return assetPath + ":" + objName; }
}

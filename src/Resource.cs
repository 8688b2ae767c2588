/*
 * Holds a Unity asset as a direct serialized reference or as a path loaded through Resources.Load
 * when no reference is set. The typed properties cast the asset and give null on a type mismatch.
 */
using System;
using UnityEngine;

/// 
/// Resource serializes to a path linking to a Unity Asset
/// 
[Serializable]
public class Resource
{
    [SerializeField]
    private UnityEngine.Object _asset;

    [SerializeField]
    private string _path;

    public UnityEngine.Object Asset
    {
        get
        {
            if (_asset != null)
            {
                return _asset;
            }
            // The loaded asset is not kept in _asset, so each get without a reference loads again.
            return Resources.Load(_path);
        }
        set
        {
            _asset = value;
            _path = null;
        }
    }

    public Texture Texture
    {
        get { return Asset as Texture; }
        set { this.Asset = value; }
    }

    public Texture2D Texture2D
    {
        get { return Asset as Texture2D; }
        set { this.Asset = value; }
    }

    public AudioClip AudioClip
    {
        get { return Asset as AudioClip; }
        set { this.Asset = value; }
    }
}

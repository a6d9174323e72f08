/*
 * A serializable JObject subclass whose constructor, OnInitialize and dictionary-taking method all
 * do nothing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DFItemPackage : JObject
{
    public DFItemPackage()
    {
    }

    public override void OnInitialize()
    {
    }

    public virtual void __n8e15300c2135fcc9ce567a25(Dictionary<string, object> data)
    {
    }
}

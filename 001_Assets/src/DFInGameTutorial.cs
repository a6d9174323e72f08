/*
 * Declares an empty serializable JObject subclass with only a parameterless constructor.
 */
using System;

[Serializable]
public class DFInGameTutorial : JObject
{
    public DFInGameTutorial()
    {
    }
}

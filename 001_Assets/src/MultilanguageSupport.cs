/*
 * At start, switches the sibling JSprite to the current language's variant of its sprite, trying
 * the "en" variant when that one cannot be set.
 */
using UnityEngine;
using System;

[System.Serializable]
[ExecuteInEditMode]
public class MultilanguageSupport : MonoBehaviour
{
	public JSprite jsprite_ ;
	
	public virtual void Awake()
	{
		jsprite_ = GetComponent<JSprite>() ;
	}

	// Use this for initialization
	public virtual void Start()
	{
		var language = Core.LocaleSettings.GetInstance().language_ ;
		if (jsprite_ != null) ApplyLanguage(language) ;
	}

	public virtual void ApplyLanguage(string language)
	{
		if (jsprite_ != null)
		{
			var name = jsprite_.GetCurrentSprite().name ;
			// Keeps everything up to and including the last dot, so "title.fr" gives "title."; a
			// name with no dot gives an empty prefix.
			name = name.Substring(0, name.LastIndexOf(".")+1) ;
			if (!jsprite_.SetSprite5(name + language)) jsprite_.SetSprite5(name + "en") ;
		}
	}

	public virtual void ClearState()
	{
	}
	
} ;

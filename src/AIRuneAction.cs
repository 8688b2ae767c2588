/*
 * Carries out one rune cast chosen by the AI. IsValid only checks that the rune is ready. Apply
 * casts the rune on the target tile, then yields frames until casting ends.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class AIRuneAction : AIAction
{
    public AIRuneAction(Rune rune, TileNode target)
        : base (AIActionType.Rune)
    {
        Rune = rune;
        Target = target;
    }

	public TileNode Target { get; private set; }
	public Rune Rune { get; private set; }

    public override bool IsValid()
    {
        return Rune.IsReady;
    }

    public override IEnumerator Apply()
    {

        // A damage rune is not cast when the tile holds no unit, when its first unit is not a
        // GameUnit, or when that unit is already killed.
        if( Rune.RuneType == Rune.Type.Damage )
        {

            GameUnit target = Target.Units.FirstOrDefault() as GameUnit;

            if( target == null || target.IsKilled ) 
            { yield break; }

        }

        // Real time ignores time scale, and the wait stops after 6 seconds even if IsCasting stays
        // true.
        float time = Time.realtimeSinceStartup;
        Rune.Cast( Target );
		while (Rune.IsCasting && ( Time.realtimeSinceStartup - time < 6f ))
            yield return null;
    }
}

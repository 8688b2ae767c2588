/*
 * A data asset describing a warlord: its id, name and description, its stronghold unit, avatar and
 * symbol images, its creature and rune lists, an AI behaviour text asset and a faction id.
 */
using System.Collections.Generic;
using UnityEngine;

public class Warlord : ScriptableObject
{
    /// <summary>
    /// The constructor creates both lists, so a new instance starts with empty lists rather than
    /// null ones.
    /// </summary>
    public Warlord()
    {
        Creatures = new List<Creature>();
        Runes = new List<Rune>();
    }

	public int Id = -1;
    public string Name;
    public string Description;
    public GameUnit Stronghold;

    public Resource AvatarImage = new Resource();
    public Resource AvatarImageBig = new Resource();
    public Resource AvatarImageGameSetup = new Resource();
    public Resource AvatarImageIngame = new Resource();
    public Resource SymbolImage = new Resource();
    public List<Creature> Creatures;
    public List<Rune> Runes;
    public TextAsset AIBehavior;
    public int FactionID;
}

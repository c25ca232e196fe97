/*
 * Standalone asset holding an id, a name, a game name, a level, a skill type from PROS_SKILL_TYPE,
 * a skill target, a skill level, a description and a sprite. It repeats some ContentInfo fields
 * rather than inheriting them, so it cannot be passed where a ContentInfo is expected.
 */
using UnityEngine;

public class ProsInfo : ScriptableObject
{
    [SerializeField]
    private int id;
    [SerializeField]
    private string _name;
    [SerializeField]
    private string gameName;
    [SerializeField]
    private int level;
    [SerializeField]
    private PROS_SKILL_TYPE type;
    /// <summary>
    /// Stored as free text, not as a reference to another asset.
    /// </summary>
    [SerializeField]
    private string skillTarget;
    [SerializeField]
    private int skillLevel;
    [SerializeField]
    private string description;
    [SerializeField]
    private Sprite image;

    public int ID
    {
        get { return id; }
        set { id = value; }
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string GameName
    {
        get { return gameName; }
        set { gameName = value; }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public PROS_SKILL_TYPE Type
    {
        get { return type; }
        set { type = value; }
    }

    public string SkillTarget
    {
        get { return skillTarget; }
        set { skillTarget = value; }
    }

    public int SkillLevel
    {
        get { return skillLevel; }
        set { skillLevel = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    public Sprite Image
    {
        get { return image; }
        set { image = value; }
    }
}

/*
 * Keeps four team-coloured sets of avatar sprites and a default sprite, set in the Inspector, and
 * hands out one sprite per player through a static lookup. Awake copies the instance arrays into
 * static fields, so AddAvatarOnPlayerCard works without a reference to the component, but only
 * after some instance has woken.
 */
using UnityEngine;

public class AddAvatar : MonoBehaviour
{
    public Sprite[] RedAvatar;
    public Sprite[] BlueAvatar;
    public Sprite[] YellowAvatar;
    public Sprite[] GreenAvatar;
    public Sprite DefoultSprite;

    private static Sprite[] RedAvatarStatic;
    private static Sprite[] BlueAvatarStatic;
    private static Sprite[] YellowAvatarStatic;
    private static Sprite[] GreenAvatarStatic;
    private static Sprite DefoultSpriteStatic;


    // Use this for initialization
    void Start ()
    {
		
	}

    public static Sprite AddAvatarOnPlayerCard(int PlayerID, tvout.TVOutEnumCommandType CommandType)
    {
        Sprite AvatarSprite = DefoultSpriteStatic;

        // Player IDs are 1-based: ID 5 with ctBlue returns BlueAvatar[4], so each array needs 23
        // entries. IDs of 24 and up, or other command types, keep the default sprite. An ID of 0
        // or below gives a negative index and throws.
        if (PlayerID < 24)
        {
            if (CommandType == tvout.TVOutEnumCommandType.ctRed)
            {
                AvatarSprite = RedAvatarStatic[PlayerID - 1];
            }
            else if (CommandType == tvout.TVOutEnumCommandType.ctBlue)
            {
                AvatarSprite = BlueAvatarStatic[PlayerID - 1];
            }
            else if (CommandType == tvout.TVOutEnumCommandType.ctYellow)
            {
                AvatarSprite = YellowAvatarStatic[PlayerID - 1];
            }
            else if (CommandType == tvout.TVOutEnumCommandType.ctGreen)
            {
                AvatarSprite = GreenAvatarStatic[PlayerID - 1];
            }
        }

        return AvatarSprite;
    }


    void Awake()
    {
        RedAvatarStatic = RedAvatar;
        BlueAvatarStatic = BlueAvatar;
        YellowAvatarStatic = YellowAvatar;
        GreenAvatarStatic = GreenAvatar;
        DefoultSpriteStatic = DefoultSprite;
    }


    // Update is called once per frame
    void Update ()
    {
		
	}
}

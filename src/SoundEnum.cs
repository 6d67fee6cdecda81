/*
 * Sound identifiers numbered 1 to 7, so default value 0 matches none.
 */
using UnityEngine;


public enum SoundEnum
{
    ELECTRO_BASE_BG = 1,

    CRUSH_BLOCK_SOUND = 2,
    LOST_FRAGMET_SOUND = 3,
    PICK_BALL_SOUND = 4,
    LEVEL_COMP_SOUND = 5,
    LEVEL_LOOSE_SOUND = 6,

    ELECTRO_PRE_GAME_BG = 7
}

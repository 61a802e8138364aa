/*
 * Top-level game phases; with no explicit values, GAMESTEP_NONE is 0 and so is the value of an
 * unset GameStep field.
 */
using UnityEngine;

namespace Game.GameStep
{
    public enum GameStep
    {
        GAMESTEP_NONE,
        GAMESTEP_LOGIN,
        GAMESTEP_ROLECREATE,
        GAMESTEP_PLAY,
        GAMESTEP_TEST,
    }
}

/*
 * Callback contract with a single notification, OnBuyFinish, that takes no arguments and returns
 * nothing.
 */
using Game.UI;
using UnityEngine;

namespace Game.GameLogic
{
    public interface IAutoBuyListener
    {
        void OnBuyFinish();
    }
}

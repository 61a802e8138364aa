/*
 * Button callbacks for click and long press; isUp marks the release, and userData is passed back
 * untyped.
 */
namespace Game.UI
{
    public interface IRepeatButtonListener
    {
        void OnLongPress(bool isUp, object userData);

        void OnClick(object userData);
    }
}

/*
 * Tests the engine's UI controls built from bare GameObjects, each carrying the named children the
 * control looks up, with frames driven through EngineLoop and EngineLoop.Reset run at the start of
 * every test. RowList joins a hidden row prefab to a UIListCtrl through ListCtrlListener, and both
 * the list test and the logging test build on it. The logging test collects Application log
 * messages and checks that refused calls name what they refused. The last test uses Play and
 * RemakeTests.Layers to drive DialogManager's layers.
 */
using System.Collections.Generic;
using Engine.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UIControlTests
    {
        /// <summary>A list row as the game's dialogs declare them: item and data joined through ListCtrlListener.</summary>
        public class RowItem : UIListItem, IListItemListener<RowData>
        {
            /// <summary>
            /// Fills the row's "Name" child label, so the tests can read back which data each row
            /// was given.
            /// </summary>
            public void Assign(RowData data) { GetChild<UILabel>("Name").text = data.name; }
        }

        public class RowData : IListItemDataListener
        {
            public int id;
            public string name;
            /// <summary>
            /// The cast unboxes userData, so the list's lookups by user data only work with the
            /// boxed int ids given to AddItem.
            /// </summary>
            public bool IsUserDataEqual(object userData) { return id == (int)userData; }
            public void ToPool() { }
        }

        /// <summary>
        /// Parents the new object by name, so path lookups such as "Button/Toggle" from the row can
        /// find it.
        /// </summary>
        private static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        /// <summary>A list of three rows, ids 10..12, from a prefab with the children UIListItem looks up.</summary>
        private static UIListCtrl RowList()
        {
            var prefab = new GameObject("ListItem");
            // The Button, Button/Toggle and Name children must carry these exact names, since the
            // row item and the test look them up by path.
            var button = Child(prefab, "Button");
            button.AddComponent<UIButton>();
            Child(button, "Toggle").AddComponent<UIToggle>();
            Child(prefab, "Name").AddComponent<UILabel>();
            prefab.AddComponent<RowItem>();
            // Saved hidden, as a list's template is: only its rows show.
            prefab.SetActive(false);
            var listObject = new GameObject("NameList");
            var grid = listObject.AddComponent<UIGrid>();
            // One row per line, 50 high: row index 2 sits at 2 × 50 = 100 below the first, the (0,
            // -100, 0) checked later.
            grid.maxPerLine = 1;
            grid.cellHeight = 50;
            var list = listObject.AddComponent<UIListCtrl>();
            // The listener is set before any AddItem, since it is what makes each row from the
            // prefab under listObject.
            list.SetListener(new ListCtrlListener<RowItem, RowData>(prefab, listObject));
            // Each row's id is also its user data: 10, 11, 12, named role10 to role12.
            for (int id = 10; id < 13; id++) list.AddItem(new RowData { id = id, name = "role" + id }, id);
            return list;
        }

        private static UIChatLabel ChatLabel(out UILabel label)
        {
            var go = new GameObject("Chat");
            label = go.AddComponent<UILabel>();
            var emotion = Child(go, "Emotion");
            // This 40 px width is why one emoticon takes two 20 px full-width spaces in the label
            // text.
            emotion.AddComponent<UISprite>().width = 40;
            emotion.AddComponent<UISpriteAnimation>();
            Child(go, "Background").AddComponent<UISprite>();
            return go.AddComponent<UIChatLabel>();
        }

        [Fact]
        public void ListCtrlFillsItsRowsAndAClickPicksOne()
        {
            EngineLoop.Reset();
            UIListCtrl list = RowList();
            int changes = 0;
            EventDelegate.Add(list.onChange, () => changes++);
            // One frame runs before the checks on each row's position and activity.
            EngineLoop.Frame(0.1f);

            Assert.Equal(3, list.items.Count);
            Assert.Equal("role12", list.items[2].GetChild<UILabel>("Name").text);
            Assert.True(list.items[2].gameObject.activeInHierarchy);
            Assert.Equal(new Vector3(0, -100, 0), list.items[2].transform.localPosition);
            // The click reaches row 1 as an engine click would; it selects index 1, whose user
            // data is 11, and raises onChange once.
            list.items[1].GetChildObject("Button").SendMessage("OnClick");
            Assert.Equal(1, list.GetSelItem());
            Assert.Equal(11, list.GetSelItemUserData());
            Assert.Equal(1, changes);
            Assert.True(list.items[1].GetChild<UIToggle>("Button/Toggle").value);
            // Selecting from code also raises onChange (changes goes to 2) and turns the earlier
            // row's toggle off.
            list.SetSelItem(2);
            Assert.False(list.items[1].GetChild<UIToggle>("Button/Toggle").value);
            Assert.Equal(12, list.GetSelItemUserData());
            Assert.Equal(2, changes);
        }

        [Fact]
        public void DigitAnimationCountsUpToItsTarget()
        {
            EngineLoop.Reset();
            var go = new GameObject("Digits");
            var digits = new List<UISprite>();
            for (int i = 1; i <= 5; i++) digits.Add(Child(go, "Digit" + i).AddComponent<UISprite>());
            var anim = go.AddComponent<UIDigitAnimation>();
            int done = 0;
            EventDelegate.Add(anim.onComplete, () => done++);

            // Starts at 90% (900) and climbs 100 over the default 3 s.
            anim.SetDigit(true, "n_", 1000);
            Assert.Equal("n_9", digits[0].spriteName);
            Assert.False(digits[3].isVisible);
            // Half the 3 s: 900 + 100 × 0.5 = 950, so the second digit reads 5.
            EngineLoop.Frame(1.5f);
            Assert.Equal("n_5", digits[1].spriteName);
            // Up to 20 half-second frames until onComplete fires; the extra frame afterwards
            // checks it does not fire a second time.
            EngineLoop.RunUntil(() => done > 0, 20, 0.5f);
            EngineLoop.Frame(0.5f);
            Assert.Equal(1, done);
            // 1000 needs four digit sprites; the fifth stays hidden.
            Assert.Equal(new[] { "n_1", "n_0", "n_0", "n_0" }, digits.GetRange(0, 4).ConvertAll(d => d.isVisible ? d.spriteName : null));
            Assert.False(digits[4].isVisible);
        }

        [Fact]
        public void DigitCountDownTicksToZero()
        {
            EngineLoop.Reset();
            var go = new GameObject("CountDown");
            var label = go.AddComponent<UILabel>();
            var countDown = go.AddComponent<UIDigitCountDown>();

            // 62 s shows as minutes and seconds, 1:02.
            countDown.SetRemainTime(62);
            Assert.Equal("1:02", label.text);
            // 62 − 2.5 leaves 59.5 s, which the test expects to read as 1:00.
            EngineLoop.Frame(2.5f);
            Assert.Equal("1:00", label.text);
            // Up to 200 half-second frames until IsEnd; once ended the label holds 0:00 and the
            // component turns itself off.
            Assert.True(EngineLoop.RunUntil(countDown.IsEnd, 200, 0.5f));
            Assert.Equal("0:00", label.text);
            Assert.False(countDown.enabled);
        }

        [Fact]
        public void ChantBarSavedHiddenShowsItsFirstChant()
        {
            EngineLoop.Reset();
            var go = new GameObject("ChantBar");
            // Saved inactive, so SetChantInfo itself must make the bar show.
            go.SetActive(false);
            UISprite icon = Child(go, "Icon").AddComponent<UISprite>();
            UILabel name = Child(go, "Name").AddComponent<UILabel>();
            var bar = go.AddComponent<UIChantBar>();

            bar.SetChantInfo("Heavy Blow", 1, 1.5f, 1.5f);
            Assert.True(go.activeSelf);
            Assert.Equal("Heavy Blow", name.text);
            // The name is no sprite: the icon is left as it was.
            Assert.NotEqual("Heavy Blow", icon.spriteName);
            bar.HideChantBar();
            Assert.False(go.activeSelf);
        }

        [Fact]
        public void ChatLabelSplitsMarkupIntoTextEmoticonsAndLinks()
        {
            EngineLoop.Reset();
            UILabel label;
            UIChatLabel chat = ChatLabel(out label);
            string clicked = null;
            // The handler receives the url of the link under the click.
            chat.onClick = url => clicked = url;

            // {e01} becomes an emoticon whose animation prefix is 01.
            chat.content = "hi{e01}[url=item:7]x[/url]";
            // The 40 px emoticon takes two 20 px full-width spaces; link markup passes through.
            Assert.Equal("hi\u3000\u3000[url=item:7]x[/url]", label.text);
            Transform icons = label.transform.Find("EmotionContainer");
            Assert.Equal(1, icons.childCount);
            Assert.Equal("01", icons.GetChild(0).GetComponent<UISpriteAnimation>().namePrefix);
            var pos = new List<Vector2>();
            // Position 2 is where the emoticon's first space starts; position 4 is the point later
            // clicked to hit the link.
            label.GetCharacterPos(new List<int> { 2, 4 }, pos, true);
            Assert.Equal((Vector3)pos[0], icons.GetChild(0).localPosition);
            var bubble = label.transform.Find("Background").GetComponent<UISprite>();
            Assert.Equal(new[] { 110, 52 }, new[] { bubble.width, bubble.height });
            // The click resolves against lastWorldPosition, so it is set before OnClick is sent.
            UICamera.lastWorldPosition = label.transform.TransformPoint(pos[1]);
            label.gameObject.SendMessage("OnClick");
            Assert.Equal("item:7", clicked);
            // The next message reuses the pooled emoticon, shown again.
            chat.content = "b{e02}";
            Assert.Equal(1, icons.childCount);
            Assert.True(icons.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void MoneyCtrlShowsAnAmountOrFreeText()
        {
            EngineLoop.Reset();
            var go = new GameObject("Money");
            var icon = Child(go, "TypeIcon").AddComponent<UISprite>();
            var amount = Child(go, "ConsumeLabel").AddComponent<UILabel>();
            var free = Child(go, "FreeLabel").AddComponent<UILabel>();
            var money = go.AddComponent<UIMoneyCtrl>();

            // The jade type sets the icon sprite and shows the amount; the free label stays
            // hidden.
            money.SetAnyConsume(UIMoneyCtrl.TYPE_JADE, "1200");
            Assert.Equal("jade", icon.spriteName);
            Assert.Equal("1200", amount.text);
            Assert.True(icon.isVisible && amount.isVisible && !free.isVisible);
            // The invalid type shows the text in the free label and hides the icon and amount.
            money.SetAnyConsume(UIMoneyCtrl.TYPE_INVALID, "Free");
            Assert.Equal("Free", free.text);
            Assert.True(free.isVisible && !icon.isVisible && !amount.isVisible);
        }

        [Fact]
        public void ControlsLogAndRefuseWhatTheyCheck()
        {
            EngineLoop.Reset();
            var logged = new List<string>();
            // The messages are gathered for the checks at the end; the handler is removed in
            // finally so no later test adds to this list.
            Application.LogCallback record = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += record;
            try
            {
                UIListCtrl list = RowList();
                // Null user data is logged, yet the row is still added, making four.
                list.AddItem(new RowData { id = 13, name = "role13" }, null);
                Assert.Equal(4, list.items.Count);
                // Index 7 is past the four rows: both calls log and change nothing.
                list.RemoveItem(7);
                list.UpdateItemAt(7, new RowData());
                Assert.Equal(4, list.items.Count);
                Assert.Equal(-1, list.GetItemIndexByUserData(99));
                Assert.Null(list.GetItem(7));
                list.RemoveItemByUserData(99);
                // A string is no RowData: the listener logs it and row 0 keeps role10.
                list.UpdateItemAt(0, "not row data");
                Assert.Equal("role10", list.items[0].GetChild<UILabel>("Name").text);

                var money = new GameObject("Money");
                var icon = Child(money, "TypeIcon").AddComponent<UISprite>();
                // This type is logged as out of range and the icon gets no sprite.
                money.AddComponent<UIMoneyCtrl>().SetAnyConsume(UIMoneyCtrl.TYPE_COUNT, "5");
                Assert.Null(icon.spriteName);

                // No UILabel on the object: the lookup logs a warning naming it.
                new GameObject("NoLabel").AddComponent<UIDigitCountDown>().SetRemainTime(1);

                // More digits than sprites: the extra ones are dropped.
                var digits = new GameObject("Digits");
                var first = Child(digits, "Digit1").AddComponent<UISprite>();
                // 42 has two digits but there is one sprite, so only the 4 is shown.
                digits.AddComponent<UIDigitAnimation>().SetDigit(false, "n_", 42);
                Assert.Equal("n_4", first.spriteName);

                // An emoticon clipped off the label's height is not placed.
                UILabel label;
                UIChatLabel chat = ChatLabel(out label);
                // Clamped to 60 × 20, the text leaves no room inside the label's height for the
                // emoticon.
                label.overflowMethod = UILabel.Overflow.ClampContent;
                label.width = 60;
                label.height = 20;
                chat.content = "abcdef{e01}";
                Assert.Equal(0, label.transform.Find("EmotionContainer").childCount);

                string all = string.Join("\n", logged);
                // Each message is searched for in the joined log, so their order is not checked.
                foreach (string expected in new[]
                {
                    "UIListCtrl.AddItem userdata is empty", "UIListCtrl.RemoveItem index out of range:7",
                    "UIListCtrl.UpdateItemAt index out of range:7", "UIListCtrl.GetItemIndexByUserData can't find the item:99",
                    "UIListCtrl.GetItem index out of range:7", "UIListCtrl.RemveItemByUserData can't find the item:99",
                    "ListCtrlListener.Assign invalid itemdata", "UIMoneyCtrl.SetAnyConsume index out of range:8",
                    "UIComponent.GetComponentWithWarning no UILabel on NoLabel",
                })
                {
                    Assert.Contains(expected, all);
                }
            }
            finally
            {
                // Detached even when an assertion fails.
                Application.logMessageReceived -= record;
            }
        }

        [Fact]
        public void DialogsHiddenAndShownAgainLeaveTheCommonLayerAnExclusivePanelHid()
        {
            using (new Play())
            {
                // An exclusive panel has hidden the common layer (the main UI then resets the joystick);
                // V (DebugLogic) hides every layer, then shows them again.
                RemakeTests.Layers();
                // Present because the main UI resets the joystick when the common layer is hidden.
                new GameObject("TouchController").AddComponent<Game.Control.TouchController>();
                Game.UI.DialogManager dialogs = Game.UI.DialogManager.Instance();
                dialogs.ShowLayer(Game.UI.DialogManager.LAYER_COMMON, false);
                // Hiding and showing every layer leaves the common layer hidden, as the exclusive
                // panel left it.
                dialogs.SwitchShow();
                dialogs.SwitchShow();
                Assert.False(dialogs.IsShowCommonLayer());
                // Only an explicit ShowLayer brings the common layer back.
                dialogs.ShowLayer(Game.UI.DialogManager.LAYER_COMMON, true);
                Assert.True(dialogs.IsShowCommonLayer());
            }
        }
    }
}

/*
 * Renders a chat message whose text may carry inline tags: {e...} or {E...} for an animated
 * emotion, {V...} for a VIP badge and {S url,length} for a voice clip. Setting content strips the
 * tags, puts runs of blank REPLACE_CHAR characters wide enough for each image into the label text,
 * and records the printed character index of every image. After the label lays out the text,
 * ProcessEmotionShowPosition asks it for those characters' positions and moves the VIP sprite, the
 * ChatSpeakVoiceItem and pooled EmotionItem views onto them; the background is then sized around
 * the printed text. Clicks on [url] markup are forwarded through onClick.
 */
namespace Engine.UI
{
    using Engine.Pool;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    public class UIChatLabel : UIComponent
    {
        private UILabel mLabel;
        private UISprite mBackground;
        private UISprite mArrow;
        private UISpriteAnimation mVIPSprite;
        private UISprite mEmotion;
        private UISpriteAnimation mEmotionSprite;
        private ChatSpeakVoiceItem mVoiceItem;
        /// <summary>
        /// Padding added on each side of the printed text when sizing mBackground: 20 horizontally,
        /// 16 vertically.
        /// </summary>
        private float mOffsetY = 16f;
        private float mOffsetX = 20f;
        /// <summary>
        /// One entry per non-empty emotion tag, in the order the tags appear; entries go back to
        /// SimplePool at the start of the next parse.
        /// </summary>
        private List<EmotionItemData> mEmotionItemList = new List<EmotionItemData>();
        /// <summary>
        /// EmotionItem views placed for the current text; they are returned to mEmotionItemPool
        /// before the next text is parsed.
        /// </summary>
        private List<EmotionItem> mEmotionItemViewList = new List<EmotionItem>();
        /// <summary>
        /// Blank run sized to the mEmotion image, built on the first content set;
        /// mReplaceEmotionNum holds its length in characters.
        /// </summary>
        private string mReplaceEmotionChars = string.Empty;
        private GameObjectPool<EmotionItem> mEmotionItemPool;
        private GameObject mEmotionContainer;
        private int mReplaceEmotionNum;
        public Callback<string> onClick;
        private const string REPLACE_CHAR = "　";
        private const float BACKGROUND_WIDTH = -1f;
        private const float MIN_WIDTH = 80f;
        private const float INVALID_OFFSET = -2f;
        /// <summary>
        /// These equal the mState values used while parsing: 1 inside an emotion tag, 2 inside a
        /// VIP tag, 3 inside a voice tag, 0 outside any tag.
        /// </summary>
        private const byte EVENT_EMOTION = 1;
        private const byte EVENT_SPEAK = 3;
        private const byte EVENT_VIP = 2;
        /// <summary>
        /// Printed character index of the VIP blank run, or -1 when the current text has no VIP
        /// tag; mVoiceEmotionIndex works the same way for the voice run.
        /// </summary>
        private int mVIPEmotionIndex;
        private Vector2 mCachedVec = new Vector2();
        public VoiceDelegate hasPlayVoiceCallback;
        /// <summary>
        /// Scratch lists for GetCharacterPos, filled in the order VIP, voice, then emotions;
        /// positions are read back in that same order.
        /// </summary>
        private List<int> tempEmotionCharIndex = new List<int>();
        private List<Vector2> tempEmotionPosList = new List<Vector2>();
        /// <summary>
        /// Static, so the VIP and voice runs are measured once and shared by every UIChatLabel,
        /// using the label of the first instance that builds them.
        /// </summary>
        private static string mReplaceVIPChars = string.Empty;
        private static int mVIPReplaceNum;
        /// <summary>
        /// Shared scratch buffer: builds blank runs and collects the text inside a tag while
        /// parsing.
        /// </summary>
        private static StringBuilder tempSb = new StringBuilder();
        public PlayVoice playVoiceCallback;
        private static string mReplaceVoiceChars = string.Empty;
        private static int mVoiceReplaceNum;
        private int mVoiceEmotionIndex;
        private byte mState;
        /// <summary>
        /// Collects the display text produced by ProcessContentEvents.
        /// </summary>
        private static StringBuilder mTempStringBuilder = new StringBuilder();

        protected override void Awake()
        {
            base.Awake();
            this.mLabel = base.GetComponentWithWarning<UILabel>(true);
            this.mBackground = base.GetChild<UISprite>("Background", false);
            this.mArrow = base.GetChild<UISprite>("Arrow", false);
            this.mVIPSprite = base.GetChild<UISpriteAnimation>("VIP", false);
            // Copies whatever playVoiceCallback holds at this point; a callback assigned later
            // only reaches the voice item through SetPlayVoiceCallback.
            this.mVoiceItem = base.AddComponentToChild<ChatSpeakVoiceItem>("VoiceItem", false);
            if (this.mVoiceItem != null)
            {
                this.mVoiceItem.playVoiceCallback = this.playVoiceCallback;
            }
            // Both fields read the same Emotion child: the sprite supplies the image width, and
            // the animation is the template the pool clones.
            this.mEmotion = base.GetChild<UISprite>("Emotion", true);
            this.mEmotionSprite = base.GetChild<UISpriteAnimation>("Emotion", true);
            this.mEmotionContainer = new GameObject("EmotionContainer");
            if (this.mLabel != null)
            {
                // The container sits under the label with an identity transform, so label-local
                // positions from GetCharacterPos can be applied directly to pooled items.
                this.mEmotionContainer.transform.parent = this.mLabel.transform;
                this.mEmotionContainer.transform.localScale = Vector3.one;
                this.mEmotionContainer.transform.localPosition = Vector3.zero;
                this.mEmotionContainer.transform.localRotation = Quaternion.identity;
                this.mEmotionItemPool = new GameObjectPool<EmotionItem>(this.mEmotionSprite.gameObject, this.mEmotionContainer);
            }
        }

        /// <summary>
        /// Use this rather than assigning the field, so the voice item created in Awake receives
        /// the callback too.
        /// </summary>
        public void SetPlayVoiceCallback(PlayVoice playVoiceCallback)
        {
            this.playVoiceCallback = playVoiceCallback;
            if (this.mVoiceItem != null)
            {
                this.mVoiceItem.playVoiceCallback = playVoiceCallback;
            }
        }

        public float width
        {
            get
            {
                if (this.mLabel != null)
                {
                    return (float) this.mLabel.width;
                }
                return 1f;
            }
        }

        public float height
        {
            get
            {
                if (this.mLabel != null)
                {
                    return (float) this.mLabel.height;
                }
                return 1f;
            }
        }

        private void InitReplaceEmotionChars()
        {
            if (this.mEmotion == null)
            {
                return;
            }
            this.mReplaceEmotionChars = this.CreateReplaceCharsByImageCount(this.mEmotion.width, out this.mReplaceEmotionNum);
        }

        /// <summary>
        /// Measures one REPLACE_CHAR in the label font and returns enough of them to cover width,
        /// rounding up. Example: a 40-wide image and an 18-wide space give ceil(2.22) = 3, so cost
        /// is 3 and the run is three spaces.
        /// </summary>
        private string CreateReplaceCharsByImageCount(float width, out int cost)
        {
            this.mCachedVec = this.mLabel.CalculatePrintedSize("　");
            cost = Mathf.CeilToInt(width / this.mCachedVec.x);
            // tempSb is shared with the parser, so it is emptied before building the run.
            tempSb.Remove(0, tempSb.Length);
            for (int i = 0; i < cost; i++)
            {
                tempSb.Append("　");
            }
            return tempSb.ToString();
        }

        private void InitReplaceVIPChars()
        {
            if (this.mVIPSprite == null)
            {
                return;
            }
            mReplaceVIPChars = this.CreateReplaceCharsByImageCount(this.mVIPSprite.width, out mVIPReplaceNum);
        }

        private void InitReplaceVoiceChars()
        {
            if (this.mVoiceItem == null)
            {
                return;
            }
            mReplaceVoiceChars = this.CreateReplaceCharsByImageCount(this.mVoiceItem.width, out mVoiceReplaceNum);
        }

        public void SetHasPlayVoice(bool value)
        {
            if (this.mVoiceItem != null)
            {
                this.mVoiceItem.SetHasRead(value);
            }
        }

        public void PlayVoiceAnimation(bool value)
        {
            if (this.mVoiceItem != null)
            {
                this.mVoiceItem.PlayVoiceAnimation(value);
            }
        }

        private bool CheckVoiceIsActive()
        {
            return (this.mVoiceItem != null);
        }

        /// <summary>
        /// The getter returns the processed label text, with tags already replaced by blank runs.
        /// </summary>
        public string content
        {
            get
            {
                return this.mLabel.text;
            }
            set
            {
                // Blank runs are measured on first use because they need the label font; the
                // static VIP and voice runs are skipped once any instance has built them.
                if (string.IsNullOrEmpty(this.mReplaceEmotionChars))
                {
                    this.InitReplaceEmotionChars();
                }
                if (string.IsNullOrEmpty(mReplaceVIPChars))
                {
                    this.InitReplaceVIPChars();
                }
                if (string.IsNullOrEmpty(mReplaceVoiceChars))
                {
                    this.InitReplaceVoiceChars();
                }
                // Hides the VIP badge and the voice clip first; parsing turns them back on only if
                // the new text has their tags.
                this.UpdateVIPShow(string.Empty);
                this.UpdateVoiceShow(string.Empty, string.Empty, false);
                // Parsing also fills mEmotionItemList and the VIP and voice indices that the
                // positioning step below reads.
                string str = this.ProcessContentEvents(value);
                this.mLabel.text = str;
                // Must follow assigning the text, since character positions come from the layout
                // of the new text.
                this.ProcessEmotionShowPosition();
                if (this.hasBackground)
                {
                    Vector2 vector = this.mLabel.printedSize;
                    if (this.mBackground != null)
                    {
                        // Example: a printed size of 100 by 30 gives a 140 by 62 background and an
                        // arrow y of -(31 - 1) = -30; a printed width of 30 gives 70, raised to
                        // the 80 minimum.
                        this.mBackground.width = Mathf.RoundToInt(vector.x + (2f * this.mOffsetX));
                        this.mBackground.height = Mathf.RoundToInt(vector.y + (2f * this.mOffsetY));
                        if (this.mBackground.width < 80f)
                        {
                            this.mBackground.width = 80;
                        }
                        if (this.mArrow != null)
                        {
                            this.mArrow.y = -(((float) (this.mBackground.height / 2)) + -1f);
                        }
                    }
                }
            }
        }

        private bool hasBackground
        {
            get
            {
                return (this.mBackground != null);
            }
        }

        private string ReplaceEmotionContentChars(string content)
        {
            if ((this.mEmotionItemList == null) || (this.mEmotionItemList.Count == 0))
            {
                return content;
            }
            int count = this.mEmotionItemList.Count;
            for (int i = 0; i < count; i++)
            {
                EmotionItemData data = this.mEmotionItemList[i];
                if (data != null)
                {
                    content = content.Insert(data.charIndex + (i * this.mReplaceEmotionNum), this.mReplaceEmotionChars);
                }
            }
            return content;
        }

        /// <summary>
        /// Turns recorded character indices into positions and places the images. The VIP and voice
        /// slots, when present, take the first entries of the returned list, so posOffset skips
        /// past them before emotions are matched by their list index.
        /// </summary>
        private void ProcessEmotionShowPosition()
        {
            this.tempEmotionCharIndex.Clear();
            this.tempEmotionPosList.Clear();
            bool showVIP = (this.mVIPSprite != null) && (this.mVIPEmotionIndex >= 0);
            bool showVoice = (this.mVoiceItem != null) && (this.mVoiceEmotionIndex >= 0);
            if (showVIP)
            {
                this.tempEmotionCharIndex.Add(this.mVIPEmotionIndex);
            }
            if (showVoice)
            {
                this.tempEmotionCharIndex.Add(this.mVoiceEmotionIndex);
            }
            int count = this.mEmotionItemList.Count;
            for (int i = 0; i < count; i++)
            {
                EmotionItemData data = this.mEmotionItemList[i];
                if (data != null)
                {
                    this.tempEmotionCharIndex.Add(data.charIndex);
                }
            }
            this.mLabel.GetCharacterPos(this.tempEmotionCharIndex, this.tempEmotionPosList, true);
            int posOffset = 0;
            if (showVIP)
            {
                Vector2 vector = this.tempEmotionPosList[posOffset];
                if (this.mVIPSprite != null)
                {
                    this.mVIPSprite.transform.localPosition = vector;
                }
                posOffset++;
            }
            if (showVoice)
            {
                Vector2 vector2 = this.tempEmotionPosList[posOffset];
                if (this.mVoiceItem != null)
                {
                    this.mVoiceItem.transform.localPosition = vector2;
                }
                posOffset++;
            }
            count = this.mEmotionItemList.Count;
            for (int j = 0; j < count; j++)
            {
                int posIndex = posOffset + j;
                // Fewer positions than requested: logs and leaves the remaining emotions unplaced.
                if (posIndex >= this.tempEmotionPosList.Count)
                {
                    Module.Log.Error("UIChatLabel.ProcessEmotionShowPosition invalid pos:" + j);
                    break;
                }
                Vector2 vector3 = this.tempEmotionPosList[posIndex];
                // A (0,0) position stops placement of this emotion and every later one.
                if ((vector3.x == 0f) && (vector3.y == 0f))
                {
                    break;
                }
                EmotionItemData data2 = this.mEmotionItemList[j];
                // Each placed view is tracked in mEmotionItemViewList so the next parse can return
                // it to the pool.
                EmotionItem item = this.mEmotionItemPool.FromPool();
                item.SetEmotion(data2.emotionPrefix);
                item.transform.localPosition = vector3;
                this.mEmotionItemViewList.Add(item);
            }
        }

        /// <summary>
        /// Strips the tags from content and returns the display text. charIndex tracks the character
        /// index in the output, excluding NGUI markup, so the stored indices line up with
        /// GetCharacterPos.
        /// </summary>
        private string ProcessContentEvents(string content)
        {
            // Releases the previous message's data and views, and resets the indices and parser
            // state, before scanning.
            foreach (EmotionItemData data in this.mEmotionItemList)
            {
                SimplePool<EmotionItemData>.ToPool(data);
            }
            this.mEmotionItemList.Clear();
            foreach (EmotionItem item in this.mEmotionItemViewList)
            {
                this.mEmotionItemPool.ToPool(item);
            }
            this.mEmotionItemViewList.Clear();
            this.mVIPEmotionIndex = -1;
            this.mVoiceEmotionIndex = -1;
            tempSb.Remove(0, tempSb.Length);
            mTempStringBuilder.Remove(0, mTempStringBuilder.Length);
            this.mState = 0;
            int length = content.Length;
            int charIndex = 0;
            for (int i = 0; i < length; i++)
            {
                char ch = content[i];
                switch (ch)
                {
                    case '[':
                    {
                        // Flags required by NGUIText.ParseSymbol; their values are not used here.
                        int sub = 0;
                        bool bold = false;
                        bool italic = false;
                        bool underline = false;
                        bool strike = false;
                        bool ignoreColor = false;
                        int symbolEnd = i;
                        // NGUI markup such as colours and [url] is copied through unchanged and
                        // not counted in charIndex, because it prints no characters.
                        if (NGUIText.ParseSymbol(content, ref symbolEnd, null, false, ref sub, ref bold, ref italic, ref underline, ref strike, ref ignoreColor))
                        {
                            string symbol = content.Substring(i, symbolEnd - i);
                            if (!string.IsNullOrEmpty(symbol))
                            {
                                mTempStringBuilder.Append(symbol);
                            }
                            // Moves i to the symbol's last character so the loop increment lands
                            // on the character after it.
                            i = symbolEnd - 1;
                        }
                        else if (this.mState != 0)
                        {
                            tempSb.Append(ch);
                        }
                        else
                        {
                            charIndex++;
                            mTempStringBuilder.Append(ch);
                        }
                        break;
                    }
                    case '{':
                        // A '{' at the very end is printed as an ordinary character.
                        if ((i + 1) >= length)
                        {
                            charIndex++;
                            mTempStringBuilder.Append(ch);
                        }
                        else
                        {
                            char ch2 = content[i + 1];
                            switch (ch2)
                            {
                                // Opening a tag consumes both '{' and the letter; the tag text
                                // then collects in tempSb until '}'. Only 'e', 'E', 'V' and 'S'
                                // open tags.
                                case 'e':
                                case 'E':
                                    this.mState = 1;
                                    i++;
                                    break;

                                case 'V':
                                    this.mState = 2;
                                    i++;
                                    break;

                                case 'S':
                                    this.mState = 3;
                                    i++;
                                    break;

                                // Any other letter leaves '{' as plain text; the following
                                // character is handled on the next pass.
                                default:
                                    charIndex++;
                                    mTempStringBuilder.Append(ch);
                                    break;
                            }
                        }
                        break;

                    case '}':
                        switch (this.mState)
                        {
                            // Example with a 2-character emotion run: "hi{esmile}!" reaches here
                            // with charIndex 2, stores index 2 with prefix smile, outputs "hi"
                            // plus two blanks, and '!' then advances charIndex to 5.
                            case 1:
                            {
                                string str = tempSb.ToString();
                                if (!string.IsNullOrEmpty(str))
                                {
                                    EmotionItemData item = SimplePool<EmotionItemData>.FromPool();
                                    item.charIndex = charIndex;
                                    item.emotionPrefix = str;
                                    this.mEmotionItemList.Add(item);
                                }
                                tempSb.Remove(0, tempSb.Length);
                                // The blank run is written even for an empty tag such as {e}, but
                                // no emotion is recorded for it.
                                mTempStringBuilder.Append(this.mReplaceEmotionChars);
                                charIndex += this.mReplaceEmotionNum;
                                break;
                            }
                            case 2:
                            {
                                string vIPString = tempSb.ToString();
                                if (!string.IsNullOrEmpty(vIPString))
                                {
                                    this.UpdateVIPShow(vIPString);
                                }
                                // The index is recorded even when the tag body is empty, though
                                // the badge then stays hidden.
                                this.mVIPEmotionIndex = charIndex;
                                tempSb.Remove(0, tempSb.Length);
                                mTempStringBuilder.Append(mReplaceVIPChars);
                                charIndex += mVIPReplaceNum;
                                break;
                            }
                            case 3:
                                // Without a voice item the whole tag is dropped: nothing is
                                // printed and no index is recorded.
                                if (this.CheckVoiceIsActive())
                                {
                                    string str3 = tempSb.ToString();
                                    if (!string.IsNullOrEmpty(str3))
                                    {
                                        // The body must split into exactly url and length;
                                        // otherwise the run is still reserved but the clip stays
                                        // hidden. hasPlayVoiceCallback reports whether the url was
                                        // already heard.
                                        string[] strArray = str3.Split(new char[] { ',' });
                                        if ((strArray != null) && (strArray.Length == 2))
                                        {
                                            bool hasRead = false;
                                            if (this.hasPlayVoiceCallback != null)
                                            {
                                                hasRead = this.hasPlayVoiceCallback(strArray[0]);
                                            }
                                            this.UpdateVoiceShow(strArray[0], strArray[1], hasRead);
                                        }
                                    }
                                    this.mVoiceEmotionIndex = charIndex;
                                    charIndex += mVoiceReplaceNum;
                                    mTempStringBuilder.Append(mReplaceVoiceChars);
                                }
                                tempSb.Remove(0, tempSb.Length);
                                break;

                            // A '}' outside any tag is plain text.
                            default:
                                charIndex++;
                                mTempStringBuilder.Append(ch);
                                break;
                        }
                        // Every '}' ends the current tag, so tags cannot nest.
                        this.mState = 0;
                        break;

                    default:
                        // Inside a tag, characters go to the tag body and are not counted.
                        if (this.mState != 0)
                        {
                            tempSb.Append(ch);
                        }
                        else
                        {
                            charIndex++;
                            mTempStringBuilder.Append(ch);
                        }
                        break;
                }
            }
            return mTempStringBuilder.ToString();
        }

        /// <summary>
        /// An empty prefix hides the badge; otherwise it is shown and switched to the frames named
        /// by the prefix.
        /// </summary>
        private void UpdateVIPShow(string namePrefex)
        {
            if (this.mVIPSprite == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(namePrefex))
            {
                this.mVIPSprite.gameObject.SetActive(false);
            }
            else
            {
                this.mVIPSprite.gameObject.SetActive(true);
                this.mVIPSprite.namePrefix = namePrefex;
            }
        }

        /// <summary>
        /// An empty url hides the clip; otherwise the URL, read state and duration text are passed
        /// on to the voice item.
        /// </summary>
        private void UpdateVoiceShow(string url, string voiceLength, bool hasRead)
        {
            if (this.mVoiceItem == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(url))
            {
                this.mVoiceItem.hasContent = false;
            }
            else
            {
                this.mVoiceItem.hasContent = true;
                this.mVoiceItem.SetContentURL(url);
                this.mVoiceItem.SetHasRead(hasRead);
                this.mVoiceItem.SetSpeakTime(voiceLength);
            }
        }

        /// <summary>
        /// Looks up [url] markup under the last touch or click position and passes its value to
        /// onClick; clicks on plain text do nothing.
        /// </summary>
        public void OnClick()
        {
            string urlAtPosition = this.mLabel.GetUrlAtPosition(UICamera.lastWorldPosition);
            if (!string.IsNullOrEmpty(urlAtPosition) && (this.onClick != null))
            {
                this.onClick(urlAtPosition);
            }
        }

        /// <summary>
        /// Receives the voice clip URL from the {S} tag when the clip's button is clicked.
        /// </summary>
        public delegate void PlayVoice(string contentUrl);

        /// <summary>
        /// Given a clip URL, returns whether it has been played; the result drives the unread
        /// marker.
        /// </summary>
        public delegate bool VoiceDelegate(string content);
    }
}

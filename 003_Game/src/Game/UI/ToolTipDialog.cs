/*
 * Tooltip dialog that sizes its background to the label text and moves to the mouse pointer each
 * time SetText is called, pulled back so the tip stays on screen. Awake caches the label, the
 * background, the transform and the camera that renders this layer. With a camera the clamping is
 * done in viewport space, and without one in screen pixels.
 */
using UnityEngine;
using Engine.UI;
using Engine.Utility;

using Game.GameLogic;

namespace Game.UI
{
    public class ToolTipDialog : Dialog
    {
        //边框和字之间的左右两边的空白
        private const float leftRightPadding = 8f;
        //边框和字之间的上下两边的空白
        private const float topBottomPadding = 8f;

        UILabel  m_detailLabel;
        UISprite m_background;
        Vector3          mPos;
        Transform        mTrans;
        Camera           mCam;
        Vector3          textVector = Vector3.one;

        protected override void Awake()
        {
            base.Awake();

            m_detailLabel = GetChild<UILabel>("Label");
            m_background = GetChild<UISprite>("Background");

            // If no camera renders this layer, mCam stays null and placement uses the pixel
            // branch.
            if (mCam == null) mCam = NGUITools.FindCameraForLayer(gameObject.layer);

            mPos = transform.localPosition;
            mTrans = transform;

        }

        public  void  SetText(string text)
        {
            if (m_detailLabel == null || m_background == null) return;

            m_detailLabel.text = text;
            AdjustSpriteAndLabel();
        }

        private void AdjustSpriteAndLabel()
        {
            mPos = Input.mousePosition;
            //不用bounds是由于bounds中height如果有英文大写字母，则高度为30（24f为英语字体里大写字母的高度），在此用printedSize，高度适合，无论是否有英文大写字母
            Transform labelT = m_detailLabel.transform;
            Vector3 labelPos = labelT.localPosition;
            Vector3 labelScale = labelT.localScale;

            textVector = m_detailLabel.printedSize;
            textVector.x *= labelScale.x;
            textVector.y *= labelScale.y;
            
            //根据tip的背景计算出实际大小，实际大小=文本大小 + 左右边框空白 * 2
            if (m_background != null)
            {
                Vector4 border = m_background.border;
                // Width is the text width plus both border widths plus twice the label's inset
                // past the left border. For example, text 100, borders 10 and 10, and label x 14
                // give 100 + 20 + 8 = 128. Height is the text height alone.
                textVector.x += border.x + border.z + (labelPos.x - border.x) * 2f;
                m_background.width = Mathf.RoundToInt(textVector.x);
                m_background.height = Mathf.RoundToInt(textVector.y);
            }
            //取出Tip相机正交尺寸，根据下面的ViewportToWorldPoint计算有关
            if (mCam != null)
            {
                // The mouse position becomes a 0 to 1 viewport fraction, clamped so a pointer
                // outside the window lands on the edge.
                mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
                mPos.y = Mathf.Clamp01(mPos.y / Screen.height);

                float f = mCam.orthographicSize / mTrans.parent.lossyScale.y;
                float halfScreenHeight = Screen.height * 0.5f / f;
                // The tip size as a viewport fraction. For example, if halfScreenHeight comes out
                // as 1, a 128-wide tip on a 1280-wide screen gives 0.1, so x is capped at 0.9.
                Vector2 boundPos = new Vector2(halfScreenHeight * textVector.x / Screen.width, halfScreenHeight * textVector.y / Screen.height);

                mPos.x = Mathf.Min(mPos.x, 1f - boundPos.x);
                mPos.y = Mathf.Max(mPos.y, boundPos.y);

                //根据设定的相机计算出Tip显示的实际世界位置，转换为Tip摄像机的视口位置,计算即当前相机下的实际显示位置
                mTrans.position = mCam.ViewportToWorldPoint(mPos);
                //设置Tip的本地坐标，mPos为目标位置
                mPos = mTrans.localPosition;
                mPos.x = Mathf.Round(mPos.x);
                mPos.y = Mathf.Round(mPos.y);
                mTrans.localPosition = mPos;
            }
            else
            {
                // Keeps the span from x to x plus width, and from y minus height to y, on screen,
                // then moves the origin to the screen centre. For example, on a 1280x720 screen
                // with the mouse at (1250, 100), width 128 and height 20, x becomes 1152 and the
                // local position is (512, -260).
                if (mPos.x + textVector.x > Screen.width)
                    mPos.x = Screen.width - textVector.x;
                if (mPos.y - textVector.y < 0.0f)
                    mPos.y = textVector.y;
                mPos.x -= Screen.width * 0.5f;
                mPos.y -= Screen.height * 0.5f;
                mTrans.localPosition = mPos;
            }
        }

    }



}

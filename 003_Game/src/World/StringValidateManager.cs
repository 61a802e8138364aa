/*
 * Validates player-entered text. It provides a length check that weighs characters, a
 * per-character whitelist chosen by language code, a forbidden-word test and masking against
 * ForbiddenWordsData, and a digits-only test. Language-dependent rules are chosen by assigning one
 * of the private checks to a delegate and running it over the string: "vt" and "koKR" switch to
 * their own rules, and any other code uses the default. Instance lazily creates the shared object,
 * whose single StringBuilder builds every mask.
 */
using System.Collections.Generic;
using System.Text;
using Data;

namespace World
{
    public class StringValidateManager
    {
        //均为中文的全角字符
        public const string SPECIAL_LETTERS = "々丶ㄨづ丨灬丿☆★卩彡·";
        private delegate bool IsValidText(int tmpChar);
        private delegate int GetLettersLength(string text);

        private const string VIET_LOWERCASE = "AÁÀẢÃẠĂẮẰẲẴẶÂẤẦẨẪẬBCDĐEÉÈẺẼẸÊẾỀỂỄỆGHIÍÌỈĨỊKLMNOÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢPQRSTUÚÙỦŨỤƯỨỪỬỮỰVXYZWJFaáàảãạăắằẳẵặâấầẩẫậbcdđeéèẻẽẹêếềểễệghiíìỉĩịklmnoóòỏõọôốồổỗộơớờởỡợpqrstuúùủũụưứừửữựvxyzwjf";
        
        private static StringValidateManager instance = null;
        private StringBuilder stringBuilder = new StringBuilder();

        public StringValidateManager()
        {

        }

        public static StringValidateManager Instance()
        {
            if (instance == null)
            {
                instance = new StringValidateManager();
            }
            return instance;
        }

        /// <summary>
        /// Accepts only ASCII a–z, A–Z and 0–9.
        /// </summary>
        private bool CommonIsChineseEnglishOrDigit(int check)
        {
            if (check >= 97 && check <= 122) return true;    //范围内的a-z
            if (check >= 65 && check <= 90) return true;     //范围内的A-Z
            return CommonIsDigit(check);
        }

        private bool CommonIsDigit(int check)
        {
            if (check >= 48 && check <= 57) return true;     //范围0-9
            return false;
        }

        private bool CommonIsValidText(int check)
        {
            return CommonIsChineseEnglishOrDigit(check) || CommonIsDigit(check);
        }

        private bool CommonIsChinese(int check)
        {
            return check >= 19968 && check <= 40869;         //中文字符
        }

        /// <summary>
        /// True only for characters that appear in SPECIAL_LETTERS.
        /// </summary>
        private bool IsVIELetter(int check)
        {
            for (int i = 0; i < SPECIAL_LETTERS.Length; i++)
            {
                int letter = SPECIAL_LETTERS[i];
                if (letter == check)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ASCII letters and digits weigh 1 and every other character weighs 2, so "ab中" counts 1 +
        /// 1 + 2 = 4. The text must not be null.
        /// </summary>
        private int GetCommonChineseCount(string text)
        {
            int len = text.Length;
            int alen = 0;
            for (int i = 0; i < len; i++)
            {
                alen += CommonIsValidText(text[i]) ? 1 : 2;
            }
            return alen;
        }

        private int GetCommonOfWordsCount(string text)
        {
            return text.Length;
        }

        private bool IsVietValidText(int letter)
        {
            // The default rule accepts SPECIAL_LETTERS, ASCII letters and digits, and the
            // 19968–40869 range.
            if (IsVIELetter(letter)) return true;
            if (CommonIsChineseEnglishOrDigit(letter)) return true;
            return CommonIsChinese(letter);
        }

        private bool IsKoreanValidateText(int letter)
        {
            // Accepts SPECIAL_LETTERS and ASCII letters and digits, plus four further inclusive
            // code-point ranges instead of the 19968–40869 range.
            if (IsVIELetter(letter)) return true;
            if (CommonIsChineseEnglishOrDigit(letter)) return true;
            if (letter >= 44032 && letter <= 55215) return true;
            if (letter >= 4352 && letter <= 4607) return true;
            if (letter >= 12592 && letter <= 12687) return true;
            if (letter >= 65440 && letter <= 65503) return true;
            return false;
        }

        private bool IsVietText(int letter)
        {
            // Spaces are rejected explicitly. Digits and any character listed in VIET_LOWERCASE
            // pass, and everything else fails.
            if (letter == (int)' ') return false;
            if (CommonIsDigit(letter)) return true;

            for (int i = 0; i < VIET_LOWERCASE.Length; i++)
            {
                if (VIET_LOWERCASE[i] == letter)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 检查字符串长度
        /// </summary>
        /// <param name="text"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public bool CheckLength(string text, int min, int max, string language)
        {
            // Uses the weighted count by default, while "vt" counts plain string length. Bounds
            // are inclusive: min 4, max 12 accepts "ab中" at weight 4.
            GetLettersLength func = GetCommonChineseCount;

            //越南语
            if (language == "vt")
            {
                func = GetCommonOfWordsCount;
            }

            int len = func(text);
            if (len < min || len > max) return false;
            return true;
        }

        /// <summary>
        /// 检查文字是否合法
        /// </summary>
        /// <param name="text"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public bool CheckLiteral(string text, string language)
        {
            // Null or empty text passes here; CheckLength is the check that can reject it.
            if (string.IsNullOrEmpty(text)) return true;
            IsValidText func = IsVietValidText;

            //越南语
            if (language == "vt")
            {
                func = IsVietText;
            }
            //韩语
            else if (language == "koKR")
            {
                func = IsKoreanValidateText;
            }

            int len = text.Length;
            for (int i = 0; i < len; i++)
            {
                // Stops at the first character the chosen rule rejects.
                if (!func(text[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// 检查摸个字符串是否含有禁用词
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool CheckForbiddenWord(string text)
        {
            List<ForbiddenWordsTemplate> words = ForbiddenWordsData.Instance().GetData();
            for (int i = 0; i < words.Count; i++)
            {
                ForbiddenWordsTemplate temp = words[i];
                if (temp == null) continue;
                // Any listed word appearing anywhere as a substring fails the whole text; null
                // entries in the table are skipped.
                if (text.IndexOf(temp.Words) != -1) return false;
            }

            return true;
        }

        /// <summary>
        /// 检查是否全是数字
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool IsDigitText(string text)
        {
            // Unlike CheckLiteral, this returns false for null or empty text.
            if (string.IsNullOrEmpty(text)) return false;
            for (int i = 0; i < text.Length; i++)
            {
                if (!CommonIsDigit(text[i])) return false;
            }
            return true;
        }

        /// <summary>
        /// 替换字符串中的禁用词
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string ReplaceForbiddenWord(string text)
        {
            List<ForbiddenWordsTemplate> words = ForbiddenWordsData.Instance().GetData();
            for (int i = 0; i < words.Count; i++)
            {
                ForbiddenWordsTemplate temp = words[i];
                if (temp == null) continue;
                int len = temp.Words.Length;
                // Each match becomes the same number of asterisks, so the text keeps its length.
                // Words are applied in table order, each against the already masked text.
                text = text.Replace(temp.Words, GetSameLenStr(len));
            }

            return text;
        }

        private string GetSameLenStr(int len)
        {
            // Empties the shared builder so that earlier masks do not accumulate.
            stringBuilder.Remove(0, stringBuilder.Length);
            for (int i = 0; i < len; i++)
            {
                stringBuilder.Append("*");
            }
            return stringBuilder.ToString();
        }
    }
}

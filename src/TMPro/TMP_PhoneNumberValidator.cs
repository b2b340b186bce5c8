/*
 * Restricts a TextMeshPro input field to digits and rewrites its text into the pattern (ddd)
 * ddd-dddd. Validate receives the text and caret by reference, appends the new digit with any
 * needed separators, and moves the caret past what it built.
 */
using System;
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Custom Input Validator sample designed to validate input as phone numbers.
    /// </summary>
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        /// <summary>
        /// Custom text input validation function.
        /// </summary>
        /// <param name="text">The string to validate.</param>
        /// <param name="pos">The position of the caret.</param>
        /// <param name="ch">The char being considered for insertion.</param>
        /// <returns>The character, or 0 if the character is invalid.</returns>
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // A non-digit returns 0, rejecting it and leaving text and caret untouched.
            if (ch < '0' || ch > '9') return (char)0;

            // Length counts the new digit, so the last index is the slot it fills. Only that
            // iteration edits text; every iteration overwrites pos, so the caret ends at the last
            // index's value.
            int length = text.Length + 1;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length - 1) text = "(" + ch;
                        pos = 2;
                        continue;
                    case 1:
                        if (i == length - 1) text = text + ch;
                        pos = 2;
                        continue;
                    case 2:
                        if (i == length - 1) text = text + ch;
                        pos = 3;
                        continue;
                    // Third digit closes the area code: "(12" plus "3" gives "(123) " with caret
                    // 6.
                    case 3:
                        if (i == length - 1) text = text + ch + ") ";
                        pos = 6;
                        continue;
                    // Cases 4, 5 and 9 restore a missing separator; after deleting back to "(123",
                    // the next digit gives "(123) 4" with caret 7.
                    case 4:
                        if (i == length - 1) text = text + ") " + ch;
                        pos = 7;
                        continue;
                    case 5:
                        if (i == length - 1) text = text + " " + ch;
                        pos = 7;
                        continue;
                    case 6:
                        if (i == length - 1) text = text + ch;
                        pos = 7;
                        continue;
                    case 7:
                        if (i == length - 1) text = text + ch;
                        pos = 8;
                        continue;
                    // "(123) 45" plus "6" gives "(123) 456-" with caret 10.
                    case 8:
                        if (i == length - 1) text = text + ch + "-";
                        pos = 10;
                        continue;
                    case 9:
                        if (i == length - 1) text = text + "-" + ch;
                        pos = 11;
                        continue;
                    case 10:
                        if (i == length - 1) text = text + ch;
                        pos = 11;
                        continue;
                    case 11:
                        if (i == length - 1) text = text + ch;
                        pos = 12;
                        continue;
                    case 12:
                        if (i == length - 1) text = text + ch;
                        pos = 13;
                        continue;
                    // The tenth digit fills index 13. From 14 characters on, no case matches, so
                    // text is unchanged while the digit is still returned.
                    case 13:
                        if (i == length - 1) text = text + ch;
                        pos = 14;
                        continue;
                }
            }
            return ch;
        }
    }
}

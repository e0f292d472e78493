/*
 * Static string helpers that pad a value to a fixed width on the left or right, and that swap a
 * fixed set of characters (angle brackets, space, inverted punctuation, Spanish accented vowels
 * and Ñ, broken bar) with HTML named entities and back.
 */
using System;

namespace Brivotix.General.Core
{
    public class AsciiUtils
    {
        public static string format(string value, string fill, int positions, int dir)
        {
            // The loop count is fixed from the original length, so a multi-character fill
            // overshoots the width. Worked case: format("7", "0", 3, 0) runs twice and gives
            // "007". A value already at or past the width, or a dir other than 0 or 1, comes back
            // unchanged.
            for (int i = positions - value.Length; i > 0; i--)
            {
                value = (dir == 0 ? fill : "") + value + (dir == 1 ? fill : "");
            }
            return value;
        } //format

        public static string htmlEncode(string message)
        {
            // The two arrays are parallel: index i pairs a character with its entity. Every plain
            // space becomes "&nbsp;".
            String[] sCharArray = { "<", ">", " ", "¡", "¿", "Á", "É", "Í", "Ó", "Ú", "á", "é", "í", "ó", "ú", "Ñ", "ñ", "¦" };
            String[] sHTMLArray = { "&lt;", "&gt;", "&nbsp;", "&iexcl;", "&iquest;", "&Aacute;", "&Eacute;", "&Iacute;", "&Oacute;", "&Uacute;", "&aacute;", "&eacute;", "&iacute;", "&oacute;", "&uacute;", "&Ntilde;", "&ntilde;", "&brvbar;" };

            for (int i = 0; i < sCharArray.Length; i++)
            {
                // Entities are only inserted after "<" and ">" are handled, and "&" itself is
                // never encoded, so decoding cannot tell an original "&lt;" from an encoded "<".
                message = message.Replace(sCharArray[i], sHTMLArray[i]);
            }
            return message;
        } //htmlEncode

        public static string htmlDecode(string message)
        {
            // A null message is returned as null instead of being passed to Replace.
            if (message == null)
                return null;
            // Must stay in the same order and pairing as the arrays in htmlEncode, or decoding
            // stops mirroring encoding.
            String[] sCharArray = { "<", ">", " ", "¡", "¿", "Á", "É", "Í", "Ó", "Ú", "á", "é", "í", "ó", "ú", "Ñ", "ñ", "¦" };
            String[] sHTMLArray = { "&lt;", "&gt;", "&nbsp;", "&iexcl;", "&iquest;", "&Aacute;", "&Eacute;", "&Iacute;", "&Oacute;", "&Uacute;", "&aacute;", "&eacute;", "&iacute;", "&oacute;", "&uacute;", "&Ntilde;", "&ntilde;", "&brvbar;" };

            for (int i = 0; i < sCharArray.Length; i++)
            {
                message = message.Replace(sHTMLArray[i], sCharArray[i]);
            }
            return message;
        } //htmlDecode

    } //AsciiUtils class
} //namespace

/*
 * Makes pieces with given cut types and converts them to and from two forms. The XML form has five
 * child elements, with each cut stored by its enum name and read back with Enum.Parse. ParsePart
 * reads the short text form with one regular expression and two symbol tables, one per end. The
 * tables mirror each other, so the same symbol means different cuts on the two ends: "(" is
 * BANAA_UIT on the left but DICHT on the right.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using Optimist.Class.Project;
using OptimistCore;
using Ralvitix.Lib;

namespace Optimist.Class.Factory
{
    /// <summary>
    /// Creates pieces, writes a piece as its quantity, length, both cuts (by name) and tag, and
    /// reads back the text that Part.ToString writes.
    /// </summary>
    public class PartFactory : IPartFactory
    {
        /// <summary>
        /// Child element names shared by ToXmlNode and CreatePart(XmlNode); both must keep using
        /// the same constant.
        /// </summary>
        private const string NODENAME_QUANTITY = "Quantity";
        private const string NODENAME_LENGTH = "Length";
        private const string NODENAME_CUTLEFT = "CutLeft";
        private const string NODENAME_CUTRIGHT = "CutRight";
        private const string NODENAME_TAG = "Tag";

        // The symbols of Part.CutLeftString and Part.CutRightString; an end without a symbol is a
        // square cut.
        private static readonly Dictionary<string, cut_type> LeftCuts = new Dictionary<string, cut_type>
        {
            { "(", cut_type.BANAA_UIT }, { ")", cut_type.DICHT }, { "/", cut_type.LANGE_SCHUINE },
            { "\\", cut_type.KORTE_SCHUINE }, { "/=", cut_type.LANGE_SCHUINE_OPEN }, { "\\=", cut_type.KORTE_SCHUINE_OPEN },
            { "=/", cut_type.LANGE_SCHUINE_MISMATCH }, { "=\\", cut_type.KORTE_SCHUINE_MISMATCH }, { "|", cut_type.OPENVAL },
            { "|=", cut_type.OPEN_DICHT }, { "=|", cut_type.DICHT_OPEN }, { "?", cut_type.UNDEFINED }, { "", cut_type.ct90 }
        };

        /// <summary>
        /// Mirror of LeftCuts: brackets are swapped, the slash and backslash are swapped, and "="
        /// stands on the other side. Every symbol CutPattern can match has a key here and in
        /// LeftCuts, so the lookups in ParsePart find an entry.
        /// </summary>
        private static readonly Dictionary<string, cut_type> RightCuts = new Dictionary<string, cut_type>
        {
            { ")", cut_type.BANAA_UIT }, { "(", cut_type.DICHT }, { "\\", cut_type.LANGE_SCHUINE },
            { "/", cut_type.KORTE_SCHUINE }, { "=\\", cut_type.LANGE_SCHUINE_OPEN }, { "=/", cut_type.KORTE_SCHUINE_OPEN },
            { "\\=", cut_type.LANGE_SCHUINE_MISMATCH }, { "/=", cut_type.KORTE_SCHUINE_MISMATCH }, { "|", cut_type.OPENVAL },
            { "=|", cut_type.OPEN_DICHT }, { "|=", cut_type.DICHT_OPEN }, { "?", cut_type.UNDEFINED }, { "", cut_type.ct90 }
        };

        // [quantity:]<left cut><length><right cut>[(tag)]; two-sign cuts are tried first.
        private const string CutPattern = @"(=\\|=/|\\=|/=|=\||\|=|[()\\/|?])?";
        /// <summary>
        /// The two-sign cuts come before the one-sign ones, so "/=" is not taken as "/" with "="
        /// left over. The length may be empty or hold any digits, dots and commas; only
        /// double.Parse decides whether they form a number. The greedy tag lets a tag contain ")".
        /// For example, "3:)1250.5)(A)" gives qty 3, left ")", length "1250.5", right ")" and tag
        /// "A".
        /// </summary>
        private static readonly Regex PartText = new Regex(
            @"^(?:(?<qty>-?\d+):)?(?<left>" + CutPattern + @")(?<length>-?[\d.,]*)(?<right>" + CutPattern + @")(?:\((?<tag>.*)\))?$");

        public string NODENAME_PART
        {
            get { return "Part"; }
        }

        public IPart CreatePart()
        {
            return new Part();
        }

        public IPart CreatePart(cut_type cutLeft, cut_type cutRight)
        {
            IPart part = new Part();
            part.CutLeft.Type = cutLeft;
            part.CutRight.Type = cutRight;
            return part;
        }

        public IPart CreatePart(XmlNode nodePart)
        {
            // The names written by ToString in ToXmlNode; a name that is not in cut_type makes
            // Enum.Parse throw an ArgumentException.
            IPart part = CreatePart(
                (cut_type)Enum.Parse(typeof(cut_type), XmlExtensions.GetStringValue(nodePart, NODENAME_CUTLEFT)),
                (cut_type)Enum.Parse(typeof(cut_type), XmlExtensions.GetStringValue(nodePart, NODENAME_CUTRIGHT)));
            part.Quantity = XmlExtensions.GetIntValue(nodePart, NODENAME_QUANTITY);
            part.Length = XmlExtensions.GetDoubleValue(nodePart, NODENAME_LENGTH);
            part.Tag = XmlExtensions.GetStringValue(nodePart, NODENAME_TAG);
            return part;
        }

        public XmlNode ToXmlNode(IPart part, XmlDocument oDoc)
        {
            XmlNode node = oDoc.CreateElement(NODENAME_PART);
            XmlExtensions.AppendChild(node, NODENAME_QUANTITY, part.Quantity);
            XmlExtensions.AppendChild(node, NODENAME_LENGTH, part.Length);
            XmlExtensions.AppendChild(node, NODENAME_CUTLEFT, part.CutLeft.Type.ToString());
            XmlExtensions.AppendChild(node, NODENAME_CUTRIGHT, part.CutRight.Type.ToString());
            XmlExtensions.AppendChild(node, NODENAME_TAG, part.Tag);
            return node;
        }

        /// <summary>
        /// Reads e.g. "3:)1250.5)(A)" back into 3 × 1250.5 cut DICHT left and BANAA_UIT right,
        /// tag A. The length is in the current culture, as Part.ToString writes it; text in another
        /// form throws a FormatException.
        /// </summary>
        public IPart ParsePart(string text)
        {
            Match m = PartText.Match(text);
            if (!m.Success)
            {
                throw new FormatException(text);
            }

            // The cut groups always take part in a match, even when their symbol is absent, so
            // both lookups always have a value to use.
            IPart part = CreatePart(LeftCuts[m.Groups["left"].Value], RightCuts[m.Groups["right"].Value]);
            // Without "n:", the piece counts once. Digits too large for an int make int.Parse
            // throw an OverflowException.
            part.Quantity = m.Groups["qty"].Success ? int.Parse(m.Groups["qty"].Value) : 1;
            // Text the regex accepts but that is not a number in the current culture throws a
            // FormatException here. An absent length is 0.
            part.Length = m.Groups["length"].Value.Length > 0 ? double.Parse(m.Groups["length"].Value, CultureInfo.CurrentCulture) : 0;
            // Without parentheses, the tag is left as the new Part has it.
            if (m.Groups["tag"].Success)
            {
                part.Tag = m.Groups["tag"].Value;
            }

            return part;
        }
    }
}

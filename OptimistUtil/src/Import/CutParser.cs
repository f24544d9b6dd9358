/*
 * Converts cut values from import data into cut_type values for a part's left or right end. The
 * object overloads send strings to the string overloads and ints to Parse. Any other value goes
 * through Convert.ToInt32, and they return NoCut on null or on a failed conversion. The string
 * overloads first try a whole number, then compare the trimmed text with a fixed set of symbols.
 * The right-end set maps mirrored symbols to the same left-named values. Parse accepts any defined
 * enum number and also the angles 90, 45, 135 and -45.
 */
using System;
using OptimistCore;

namespace Optimist.Util.Import
{
    public class CutParser
    {
        public static cut_type ParseLeft(object cut)
        {
            if (cut == null)
                return cut_type.NoCut;
            if (cut is string)
                return ParseLeft((string)cut);
            if (cut is int)
                return Parse((int)cut);
            // Convert.ToInt32 handles other numeric and convertible values, so a double 90.0
            // becomes 90 and goes through Parse; any exception it throws is caught and gives
            // NoCut.
            try
            {
                return Parse(Convert.ToInt32(cut));
            }
            catch
            {
                return cut_type.NoCut;
            }
        }

        public static cut_type ParseLeft(string cut)
        {
            if (string.IsNullOrWhiteSpace(cut))
                return cut_type.NoCut;
            int i;
            // The number check runs before trimming, which int.TryParse tolerates around the
            // digits, so " 90 " is still read as a number.
            if (int.TryParse(cut, out i))
                return Parse(i);
            // Trimming lets symbols with surrounding spaces match; comparisons are exact, so any
            // other text falls through to NoCut.
            cut = cut.Trim();
            if (cut == "\\") return cut_type.diagonal_in_left;
            if (cut == "/") return cut_type.diagonal_out_left;
            if (cut == "|") return cut_type.vert_left;
            if (cut == "=|") return cut_type.outer_diagonal_in_left;
            if (cut == "|=") return cut_type.outer_diagonal_out_left;
            if (cut == "=\\") return cut_type.inner_diagonal_in_left;
            if (cut == "\\=") return cut_type.double_diagonal_in_left;
            if (cut == "=/") return cut_type.inner_diagonal_out_left;
            if (cut == "/=") return cut_type.double_diagonal_out_left;
            if (cut == "(") return cut_type.bolleft;
            if (cut == ")") return cut_type.bolright;

            return cut_type.NoCut;
        }

        public static cut_type ParseRight(object cut)
        {
            if (cut == null)
                return cut_type.NoCut;
            if (cut is string)
                return ParseRight((string)cut);
            if (cut is int)
                return Parse((int)cut);
            try
            {
                return Parse(Convert.ToInt32(cut));
            }
            catch
            {
                return cut_type.NoCut;
            }
        }

        public static cut_type ParseRight(string cut)
        {
            if (string.IsNullOrWhiteSpace(cut))
                return cut_type.NoCut;
            int i;
            if (int.TryParse(cut, out i))
                return Parse(i);
            cut = cut.Trim();
            // The right end uses the left-named values with mirrored symbols: "/" gives
            // diagonal_in_left here where the left parser uses "\" for it, and "(" and ")" swap.
            if (cut == "/") return cut_type.diagonal_in_left;
            if (cut == "\\") return cut_type.diagonal_out_left;
            if (cut == "|") return cut_type.vert_left;
            if (cut == "|=") return cut_type.outer_diagonal_in_left;
            if (cut == "=|") return cut_type.outer_diagonal_out_left;
            if (cut == "/=") return cut_type.inner_diagonal_in_left;
            if (cut == "=/") return cut_type.double_diagonal_in_left;
            if (cut == "\\=") return cut_type.inner_diagonal_out_left;
            if (cut == "=\\") return cut_type.double_diagonal_out_left;
            if (cut == ")") return cut_type.bolleft;
            if (cut == "(") return cut_type.bolright;

            return cut_type.NoCut;
        }


        public static cut_type Parse(int cut)
        {
            // Defined enum numbers are checked first, so if 90, 45, 135 or -45 is itself a defined
            // cut_type value, that value is returned instead of the angle mapping below.
            if (Enum.IsDefined(typeof(cut_type), cut))
                return (cut_type)cut;

            if (cut == 90)
                return cut_type.vert_left;
            if (cut == 45)
                return cut_type.diagonal_in_left;
            if (cut == 135 || cut == -45)
                return cut_type.diagonal_out_left;

            return cut_type.NoCut;
        }
    }
}

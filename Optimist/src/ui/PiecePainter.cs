/*
 * Measures the piece size once in the constructor from the given Graphics and fonts, then reuses
 * it for every piece. DrawPiece works out four corner points from per-cut-type insets (DeltaXTop
 * for the top, DeltaXBottom for the bottom), which ToPoint mirrors for the right end. It draws the
 * outline as a closed polygon or an open polyline, depending on the end types, and then lets
 * DrawCut add the extra strokes of the special cuts. In measure mode nothing is drawn and only the
 * height is returned, which CalculateDrawHeight uses.
 */
using System;
using System.Drawing;
using OptimistCore;
using Optimist.Class;
using Optimist.Util;

namespace Optimist.ui
{
    /// <summary>
    /// Draws one piece as a box of fixed width showing its length, with both ends shaped by their
    /// cut type and an optional tag below.
    /// </summary>
    internal class PiecePainter
    {
        /// <summary>
        /// Height of one line of the base font, measured on "X"; it is also the largest horizontal
        /// inset an end can take.
        /// </summary>
        internal readonly float PieceHeight;
        /// <summary>
        /// Fixed for the painter's lifetime and independent of piece length, so every piece box has
        /// the same width.
        /// </summary>
        internal readonly float PieceWidth;

        Font _font;
        Font _tagFont;
        /// <summary>
        /// Added below the box only when the piece has a non-empty tag.
        /// </summary>
        float _tagHeight;
        UnitFormatter _formatter;

        /// <summary>
        /// Centres the length text horizontally and vertically on the point passed to DrawString.
        /// </summary>
        StringFormat _formatCenter = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        StringFormat _formatLeft = new StringFormat { Alignment = StringAlignment.Near };

        internal PiecePainter(Graphics g, Font font, UnitFormatter formatter)
        {
            _font = font;
            _formatter = formatter;
            // Tags use an italic font at 80 % of the base size.
            _tagFont = new Font(font.FontFamily, font.Size * 0.8f, FontStyle.Italic);

            // Measured before PieceWidth because the width calculation needs it.
            PieceHeight = g.MeasureString("X", font).Height;
            // The width fits a sample length text plus one piece height on each side, so slanted
            // ends of up to PieceHeight stay clear of the text.
            PieceWidth = g.MeasureString(_formatter.PieceFormat(1000.1111), font).Width + 2 * PieceHeight;
            _tagHeight = g.MeasureString("X", _tagFont).Height;
        }

        /// <summary>
        /// Returns the height used: PieceHeight, plus the tag height when the piece has a tag.
        /// </summary>
        internal float DrawPiece(Graphics g, IPart piece, float x, float y, bool alleenMeten = false)
        {
            if (!alleenMeten)
            {
                // IGNORE ends are drawn as square ends.
                cut_type cutleft = piece.CutLeft.Type == cut_type.IGNORE ? cut_type.SQUARE : piece.CutLeft.Type;
                cut_type cutright = piece.CutRight.Type == cut_type.IGNORE ? cut_type.SQUARE : piece.CutRight.Type;

                // The midpoint of the box is the anchor, so the centred text sits between the two
                // shaped ends.
                g.DrawString(_formatter.PieceFormat(piece.Length), _font, Brushes.Black, x + PieceWidth / 2f, y + PieceHeight / 2f, _formatCenter);

                // Example for a left _45 end with PieceHeight 12: DeltaXTop gives 12 and
                // DeltaXBottom gives 0, so the top corner is at x+12 and the bottom corner at x,
                // giving a slanted end line.
                PointF pLeftTop = ToPoint(true, x, DeltaXTop(cutleft), y);
                PointF pLeftBottom = ToPoint(true, x, DeltaXBottom(cutleft), y + PieceHeight);
                PointF pRightTop = ToPoint(false, x, DeltaXTop(cutright), y);
                PointF pRightBottom = ToPoint(false, x, DeltaXBottom(cutright), y + PieceHeight);
                // For these end types the end line is left out and only the top and bottom lines
                // reach that end.
                bool isOpenLeft = cutleft == cut_type._45opHoek ||
                                  cutleft == cut_type._45opHoekGespiegeld ||
                                  cutleft == cut_type.IGNORE;
                bool isOpenRight = cutright == cut_type._45opHoek ||
                                  cutright == cut_type._45opHoekGespiegeld ||
                                  cutright == cut_type.IGNORE;
                // With both ends open, only the two parallel long sides are drawn.
                if (isOpenLeft && isOpenRight) // alleen bovenste en onderste lijn
                {
                    g.DrawLine(Pens.Black, pLeftTop, pRightTop);
                    g.DrawLine(Pens.Black, pLeftBottom, pRightBottom);
                }
                else if (isOpenLeft)
                {
                    // The path starts and ends on the left, so the right end line is drawn and the
                    // left end stays open.
                    PointF[] points = new PointF[] { pLeftTop, pRightTop, pRightBottom, pLeftBottom };
                    g.DrawLines(Pens.Black, points);
                }
                else if (isOpenRight)
                {
                    // The mirror of the case above: the path starts and ends on the right, leaving
                    // the right end open.
                    PointF[] points = new PointF[] { pRightBottom, pLeftBottom, pLeftTop, pRightTop };
                    g.DrawLines(Pens.Black, points);
                }
                else
                {
                    // With both ends closed, the whole outline including both end lines is drawn.
                    PointF[] points = new PointF[] { pLeftTop, pRightTop, pRightBottom, pLeftBottom, pLeftTop };
                    g.DrawPolygon(Pens.Black, points);
                }

                // Runs after the outline so the extra strokes lie on top of it; cut types without
                // a case in DrawCut add nothing.
                DrawCut(true, cutleft, g, x, y);
                DrawCut(false, cutright, g, x, y);
            }

            // Both paths give the same sum, so measuring and drawing agree; e.g. PieceHeight 12
            // and tag height 10 give 22 either way.
            return string.IsNullOrEmpty(piece.Tag) ? PieceHeight : ( alleenMeten ? PieceHeight + _tagHeight : DrawTag(g, piece.Tag, x, y + PieceHeight));
        }

        internal float CalculateDrawHeight(Graphics g, IPart piece)
        {
            // Measures at the origin, because the position does not affect the returned height.
            return DrawPiece(g, piece, 0, 0, true);
        }

        private float DrawTag(Graphics g, string tag, float x, float y)
        {
            g.DrawString(tag, _tagFont, Brushes.Black, x, y, _formatLeft);
            // Returns the full height of piece plus tag, not the tag height alone.
            return PieceHeight + _tagHeight;
        }

        void DrawCut(bool Left, cut_type cut, Graphics g, float x, float y)
        {
            // The horizontal strokes sit a quarter of the piece height in from the top and bottom
            // edges.
            float quart = PieceHeight / 4;
            // Offset used for the short horizontal strokes of the special cuts, one quarter of the
            // piece height.
            float dBisect = DeltaXTop(cut_type.spits_links);

            // Any cut type not listed here draws nothing extra.
            switch (cut)
            {
                // Draws a bracket: in from dBisect to the end line at the upper quarter, down the
                // end line, and back out at the lower quarter.
                case cut_type.spits_links: // convex bisectrice
                    {
                        PointF[] pts = new PointF[]
                        {
                            ToPoint(Left, x, dBisect, y + quart),
                            ToPoint(Left, x, 0, y + quart),
                            ToPoint(Left, x, 0, y + PieceHeight - quart),
                            ToPoint(Left, x, dBisect, y + PieceHeight - quart)
                        };
                        g.DrawLines(Pens.Black, pts);
                    }
                    break;
                // The reverse bracket: the vertical stroke is at inset dBisect and the horizontal
                // strokes run out to the end line.
                case cut_type.spits_rechts: // concave bisectrice
                    {
                        PointF[] pts = new PointF[]
                        {
                            ToPoint(Left, x, 0, y + PieceHeight - quart), 
                            ToPoint(Left, x, dBisect, y + PieceHeight - quart), 
                            ToPoint(Left, x, dBisect, y + quart), 
                            ToPoint(Left, x, 0, y + quart), 
                        };
                        g.DrawLines(Pens.Black, pts);
                    }
                    break;
                // DeltaXTop is PieceHeight here; with PieceHeight 12 (quart and dBisect 3) the
                // insets are 9 and 6 on the upper quarter line, then 0 and 3 on the lower one.
                case cut_type.det_hor_55a: // langste (buiten)kant aan oud
                    {
                        PointF[] pts = new PointF[] 
                        { 
                            ToPoint(Left, x, DeltaXTop(cut) - quart, y + quart), 
                            ToPoint(Left, x, DeltaXTop(cut) - dBisect - quart, y + quart), 
                            ToPoint(Left, x, 0, y + PieceHeight - quart), 
                            ToPoint(Left, x, dBisect, y + PieceHeight - quart), 
                        };
                        g.DrawLines(Pens.Black, pts);
                    }
                    break;
                // The 55a shape shifted inward by dBisect; with PieceHeight 12 the insets are 3
                // and 6 on the lower quarter line, then 12 and 9 on the upper one.
                case cut_type.det_hor_55b: // langste (buiten)kant aan nieuw
                    {
                        PointF[] pts = new PointF[] 
                        {
                            ToPoint(Left, x, dBisect, y + PieceHeight - quart), 
                            ToPoint(Left, x, dBisect + dBisect, y + PieceHeight - quart), 
                            ToPoint(Left, x, DeltaXTop(cut) - quart + dBisect, y + quart), 
                            ToPoint(Left, x, DeltaXTop(cut) - dBisect - quart + dBisect, y + quart),  
                        };
                        g.DrawLines(Pens.Black, pts);
                    }
                    break;
                // DeltaXBottom is PieceHeight here; with PieceHeight 12 the insets are 3 and 0 on
                // the upper quarter line, then 6 and 9 on the lower one.
                case cut_type.det_hor_55c: // spitskeerzaagsnede
                    {
                        PointF[] pts = new PointF[] 
                        {
                            ToPoint(Left, x, dBisect, y + quart), 
                            ToPoint(Left, x, 0, y + quart), 
                            ToPoint(Left, x, DeltaXBottom(cut) - dBisect - quart, y + PieceHeight - quart), 
                            ToPoint(Left, x, DeltaXBottom(cut) - quart, y + PieceHeight - quart)
                        };
                        g.DrawLines(Pens.Black, pts);
                    }
                    break;
                // Mirrors 55c top to bottom and shifts it inward by dBisect; with PieceHeight 12
                // the insets are 9 and 12 on the lower quarter line, then 6 and 3 on the upper
                // one.
                case cut_type.det_hor_66a: // kortste (buiten)kant aan oud
                    {
                        PointF[] pts = new PointF[] 
                        {
                            ToPoint(Left, x, DeltaXBottom(cut) - dBisect - quart + dBisect, y + PieceHeight - quart), 
                            ToPoint(Left, x, DeltaXBottom(cut) - quart + dBisect, y + PieceHeight - quart), 
                            ToPoint(Left, x, dBisect + dBisect, y + quart), 
                            ToPoint(Left, x, dBisect, y + quart), 
                        };
                        g.DrawLines(Pens.Black, pts);
                    }
                    break;
            }
        }

        /// <summary>
        /// Left ends count deltaX inward from x; right ends count it inward from x + PieceWidth.
        /// </summary>
        PointF ToPoint(bool Left, float x, float deltaX, float y)
        {
            // Right-end insets are subtracted from the box's right edge, so the same inset values
            // produce a mirrored shape on that side.
            return Left ? new PointF(x + deltaX, y) : new PointF(x + PieceWidth - deltaX, y);
        }

        /// <summary>
        /// Horizontal inset of the bottom corner for each cut type; with DeltaXTop it gives the
        /// slant of the end line.
        /// </summary>
        float DeltaXBottom(cut_type cuttype)
        {
            // Cut types not listed fall to the default of 0, the same bottom inset as a square
            // end.
            switch (cuttype)
            {
                case cut_type.IGNORE:
                case cut_type._45Gespiegeld:
                case cut_type.det_hor_55c:
                case cut_type.det_hor_66a:
                case cut_type._45opHoek:
                    return PieceHeight;
                case cut_type._45:
                case cut_type.SQUARE:
                case cut_type.spits_rechts:
                case cut_type.det_hor_55a:
                case cut_type.det_hor_55b:
                case cut_type._45opHoekGespiegeld:
                    return 0;
                case cut_type.spits_links:
                    // Top and bottom insets are equal for spits_links, so its end line is
                    // vertical, set a quarter of the height inward.
                    return PieceHeight / 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// _45 pairs a top inset of PieceHeight with a bottom inset of 0, and _45Gespiegeld the
        /// reverse, so the two slant in opposite directions.
        /// </summary>
        float DeltaXTop(cut_type cuttype)
        {
            switch (cuttype)
            {
                case cut_type.IGNORE:
                case cut_type._45Gespiegeld:
                case cut_type.SQUARE:
                case cut_type.spits_rechts:
                case cut_type.det_hor_55c:
                case cut_type.det_hor_66a:
                case cut_type._45opHoek:
                    return 0;
                case cut_type._45:
                case cut_type.det_hor_55a:
                case cut_type.det_hor_55b:
                case cut_type._45opHoekGespiegeld:
                    return PieceHeight;
                case cut_type.spits_links:
                    return PieceHeight / 4;
                default:
                    return 0;
            }
        }
    }
}

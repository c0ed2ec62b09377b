using System;
using System.Collections.Generic;
using System.Collections;
using ZendeRel.Utils;
using NScribe;
using System.Threading;
using System.IO;

namespace ZendeRel.Text {
    /// <summary>
    /// Paragraph style for a text line: alignment, tab stops, indents and text direction.
    /// </summary>
    [Serializable]
    public class LineStyle : IStyle, ICloneable {
        // text alignment
        public TextAlignment ParagraphStyle;

        // Absolute position of the tabs from the left border of the component.
        // If there are not enough tabs defined, the tabs are set in intervals of
        // default tabs
        // The tabs are relative to the horizontal origin of a line
        public float[] TabStops;
        // The default tab interval in pixels.
        // The default tab is the next tab that is a multiple of the default
        // tab interval.
        public float DefaultTabInterval;
        // the first line indent is relative to LineIndent of the current line
        public float FirstLineIndent; // indent of first line relative to the current indentation
        /// <summary>
        /// Write and Read store FirstLineIndent before LineIndent, so this order must stay the same
        /// in the stream.
        /// </summary>
        public float LineIndent; // indentation of the lines after the first line

        public BidiLevel BidiLevel;

        public LineStyle() {
            // The default direction follows the UI culture of the current thread, not the culture
            // of the text.
            BidiLevel = Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ?
                            BidiLevel.RightToLeft : BidiLevel.LeftToRight;
        }

        // Creates a clone from dictionary containing LineStyleFlags as keys
        // and arbitrary objects as values.
        public LineStyle(IDictionary dict)
            : this() {
            // Only keys that exist are copied, so missing ones keep their defaults; the values
            // must have the exact types cast to, or the cast throws.
            if (dict.Contains(LineStyleFlag.ParagraphStyle)) {
                ParagraphStyle = (TextAlignment)dict[LineStyleFlag.ParagraphStyle];
            }
            if (dict.Contains(LineStyleFlag.TabStops)) {
                TabStops = (float[])dict[LineStyleFlag.TabStops];
            }
            if (dict.Contains(LineStyleFlag.DefaultTabInterval)) {
                DefaultTabInterval = (float)dict[LineStyleFlag.DefaultTabInterval];
            }
            if (dict.Contains(LineStyleFlag.FirstLineIndent)) {
                FirstLineIndent = (float)dict[LineStyleFlag.FirstLineIndent];
            }
            if (dict.Contains(LineStyleFlag.LineIndent)) {
                LineIndent = (float)dict[LineStyleFlag.LineIndent];
            }
            if (dict.Contains(LineStyleFlag.BidiLevel)) {
                BidiLevel = (BidiLevel)dict[LineStyleFlag.BidiLevel];
            }
        }

        /// <summary>
        /// Writes every flag, so feeding the result back into the dictionary constructor yields an
        /// equal style.
        /// </summary>
        public Hashtable ToHastable() {
            Hashtable dict = new Hashtable();
            dict[LineStyleFlag.ParagraphStyle] = ParagraphStyle;
            dict[LineStyleFlag.TabStops] = TabStops;
            dict[LineStyleFlag.DefaultTabInterval] = DefaultTabInterval;
            dict[LineStyleFlag.FirstLineIndent] = FirstLineIndent;
            dict[LineStyleFlag.LineIndent] = LineIndent;
            dict[LineStyleFlag.BidiLevel] = BidiLevel;
            return dict;
        }

        public void Write(Stream s) {
            // The writer is not disposed, which would close the caller's stream.
            BinaryWriter w = new BinaryWriter(s);

            // version
            w.Write(2); //version number

            w.Write((byte)ParagraphStyle);
            w.Write(DefaultTabInterval);
            // -1 stands for null tab stops, so null and an empty array stay apart after a round
            // trip.
            int n = (TabStops == null) ? -1 : TabStops.Length;
            w.Write(n);
            for (int i = 0; i < n; i++) {
                w.Write(TabStops[i]);
            }
            w.Write(FirstLineIndent);
            w.Write(LineIndent);
            w.Write((byte)BidiLevel);
        }

        public void Read(Stream s) {
            BinaryReader r = new BinaryReader(s);

            // version
            int version = r.ReadInt32();

            ParagraphStyle = (TextAlignment)r.ReadByte();
            // Before version 2 the interval was written as an Int32.
            DefaultTabInterval = version > 1 ? r.ReadSingle() : r.ReadInt32();
            int n = r.ReadInt32();
            // On -1 TabStops keeps its current value, so reading into a used instance does not
            // reset it to null.
            if (n > -1) {
                TabStops = new float[n];
                for (int i = 0; i < n; i++) {
                    TabStops[i] = r.ReadSingle();
                }
            }
            // Version 0 streams have no indents, and the fields keep their current values.
            if (version > 0) {
                FirstLineIndent = version > 1 ? r.ReadSingle() : r.ReadInt32();
                LineIndent = version > 1 ? r.ReadSingle() : r.ReadInt32();
            }
            if (version > 1) {
                BidiLevel = (BidiLevel)r.ReadByte();
            }
        }

        public virtual Object Clone() {
            LineStyle that = (LineStyle)this.MemberwiseClone();
            // The tab array is copied so the clone can change its tabs without touching this
            // instance.
            that.TabStops = (this.TabStops == null) ? null : (float[])(this.TabStops.Clone());
            return that;
        }

        public float NextTab(float xPosition) {
            // 6 is also the char width used when the given width is under 1.
            return NextTab(xPosition, 6.0F);
        }

        public float NextTab(float xPosition, float charwidth) {
            if (this.TabStops != null) {
                for (int i = 0; i < this.TabStops.Length; i++) {
                    // A stop counts only when it lies more than one char width past the position,
                    // so a tab never jumps by a hair; the stops are taken in array order, so they
                    // are expected to be ascending.
                    if (this.TabStops[i] > xPosition + charwidth) {
                        return this.TabStops[i];
                    }
                }
            }
            if (charwidth < 1f) {
                charwidth = 6f;
            }
            float interval = DefaultTabInterval;
            if (interval <= 0) {
                interval = charwidth * 4;
            }
            // Picks the next multiple of the interval after x + charwidth - 1, e.g. x 10, width 6,
            // interval 24: floor(15/24) = 0, so the result is 24.
            return (1f + (float)Math.Floor(((xPosition + charwidth - 1f) / interval))) * interval;
        }

        #region IStyle members
        /// <summary>
        /// Throws on cast if the model is not a LineStyle or the flag is not a LineStyleFlag.
        /// </summary>
        IStyle IStyle.Apply(IStyle model, Object flag) {
            return Apply((LineStyleFlag)flag, (LineStyle)model);
        }

        /// <summary>
        /// Copies all features of the modelStyle to this instance that are
        /// are indicated by the given flag.
        /// </summary>
        public LineStyle Apply(LineStyleFlag flag, LineStyle model) {
            // Returns a new style and leaves this one unchanged; the flag may combine several
            // bits.
            LineStyle result = (LineStyle)this.MemberwiseClone();
            if ((flag & LineStyleFlag.ParagraphStyle) != (LineStyleFlag)0) result.ParagraphStyle = (TextAlignment)model.ParagraphStyle;
            // The tab array is shared with the model and not copied, unlike in Clone.
            if ((flag & LineStyleFlag.TabStops) != (LineStyleFlag)0) result.TabStops = (float[])model.TabStops;
            if ((flag & LineStyleFlag.DefaultTabInterval) != (LineStyleFlag)0) result.DefaultTabInterval = model.DefaultTabInterval;
            if ((flag & LineStyleFlag.FirstLineIndent) != (LineStyleFlag)0) result.FirstLineIndent = model.FirstLineIndent;
            if ((flag & LineStyleFlag.LineIndent) != (LineStyleFlag)0) result.LineIndent = model.LineIndent;
            if ((flag & LineStyleFlag.BidiLevel) != (LineStyleFlag)0) result.BidiLevel = model.BidiLevel;
            return result;
        }
        #endregion

        /// <summary>Determines whether the specified Object is equal to the current
        /// Object.</summary>
        /// <returns>true if the specified Object is equal to the current Object; 
        /// otherwise, false.</returns>
        /// <param name="obj">The Object to compare with the current Object.</param>
        public override bool Equals(Object obj) {
            if (!(obj is LineStyle)) return false;
            LineStyle that = (LineStyle)obj;

            if (this.ParagraphStyle != that.ParagraphStyle) return false;
            if (this.DefaultTabInterval != that.DefaultTabInterval) return false;
            if (this.TabStops == null && that.TabStops != null) return false;
            if (this.TabStops != null && that.TabStops == null) return false;
            // The null checks above make sure both arrays are non-null here.
            if (this.TabStops != null && this.TabStops.Length != that.TabStops.Length) return false;
            if (this.TabStops != null) {
                for (int i = 0; i < this.TabStops.Length; i++) {
                    if (this.TabStops[i] != that.TabStops[i]) {
                        return false;
                    }
                }
            }
            if (this.FirstLineIndent != that.FirstLineIndent) return false;
            if (this.LineIndent != that.LineIndent) return false;
            if (this.BidiLevel != that.BidiLevel) return false;

            return true;
        }

        /// <summary>Serves as a hash function for a particular type. 
        /// <see cref="GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.</summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode() {
            // Floats are cut to ints, so styles that differ only in fractions share a hash, which
            // is allowed since equal styles still hash the same.
            int result = (byte)ParagraphStyle << 16;
            result ^= (int)DefaultTabInterval;
            if (TabStops != null) {
                for (int i = 0; i < TabStops.Length; i++) {
                    result ^= (int)TabStops[i];
                }
            }
            result ^= (int)LineIndent;
            result ^= (int)FirstLineIndent << 16 | (int)FirstLineIndent >> 16;
            result ^= (int)BidiLevel << 24;

            return result;
        }
    }
}

using System;

namespace RalriNia.Pdf
{
    /// <summary>
    /// Stores one PDF cross-reference entry: object number, generation number, offset and whether
    /// the object is active. The setters store values as given, without range checks. Offset is an
    /// int, so it cannot hold offsets above int.MaxValue.
    /// </summary>
    [CLSCompliant(true)]
    public class PdfCrossReferenceEntry
    {
        private int objectNumber;
        /// <summary>
        /// Gets or sets the object number.
        /// </summary>
        /// <value>The object number.</value>
        public int ObjectNumber
        {
            get { return objectNumber; }
            set { objectNumber = value; }
        }

        private int generationNumber;
        /// <summary>
        /// Gets or sets the generation number.
        /// </summary>
        /// <value>The generation number.</value>
        public int GenerationNumber
        {
            get { return generationNumber; }
            set { generationNumber = value; }
        }

        private int offset;
        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>The offset.</value>
        public int Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        private bool active;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PdfCrossReferenceEntry"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfCrossReferenceEntry"/> class.
        /// </summary>
        /// <param name="objNumber">The object number.</param>
        /// <param name="generationNumber">The generation number.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="active">if set to <c>true</c> [active].</param>
        public PdfCrossReferenceEntry(int objNumber, int generationNumber, int offset, bool active)
        {
            // Goes through the property setters. Any check later added to a setter also applies to
            // values passed to the constructor.
            ObjectNumber = objNumber;
            GenerationNumber = generationNumber;
            Offset = offset;
            Active = active;
        }
    }
}

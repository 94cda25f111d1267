/*
 * Holds one RIFF chunk header: a four-byte ID, its declared size, the stream position after the
 * header and, for list chunks, a four-byte form type. Strings are converted with UTF-8 both when
 * set and when compared.
 */
using System.Text;

namespace Garveria.Wave
{
    /// <summary>
    /// Represents RIFF chunks as header information for each chunks.
    /// </summary>
    public class RiffChunk
    {
        public byte[] Id { get; set; }
        public uint Size { get; set; }
        public long Position { get; set; }
        public byte[] FormType { get; set; }
        RiffChunk[] Chunks { get; set; }

        public bool IsIdEqual(string comparison)
        {
            return IsEqual(Id, comparison);
        }

        public bool IsFormTypeEqual(string comparison)
        {
            return IsEqual(FormType, comparison);
        }

        /// <summary>
        /// Sets the ID string. Length of string must be 4.
        /// </summary>
        /// <param name="id">Chunk ID string</param>
        public void SetId(string id)
        {
            // Throws ArgumentException unless the string has exactly four characters.
            Id = ToBytes(id);
        }
        public void SetFormType(string formType)
        {
            FormType = ToBytes(formType);
        }

        /// <summary>
        /// A match needs both sides to be exactly four bytes. Example: "fmt " against stored bytes
        /// f, m, t, space is true, while a null ID or a three-character string gives false instead
        /// of throwing.
        /// </summary>
        static bool IsEqual(byte[] a, string b)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(b);
            if (a == null || a.Length != 4 || bytes.Length != 4) return false;
            for (int i = 0; i < 4; i++)
            {
                if (a[i] != bytes[i]) return false;
            }
            return true;
        }

        static byte[] ToBytes(string text)
        {
            if (text.Length != 4)
            {
                throw new System.ArgumentException();
            }
            return System.Text.Encoding.UTF8.GetBytes(text);
        }
    }
}

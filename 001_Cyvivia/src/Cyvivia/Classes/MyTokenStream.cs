/*
 * Lucene tokenizer that reads its input in 4096-character chunks and emits lowercased runs of
 * letters and digits, each symbol or punctuation mark as its own token, and double-quoted runs
 * with their symbols kept together. The offset field carries positions across chunks, so start and
 * end offsets refer to the whole input. Reset zeroes the chunk state for each new reader,
 * IncrementToken is then called until it returns false, and End reports the total length read.
 */
using System;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;

namespace Cyvivia.Classes
{
    public sealed class MyTokenStream : Tokenizer
    {
        /// <summary>
        /// offset is the input position of ioBuffer[0], bufferIndex is the next unread character,
        /// and dataLen is how many characters the last Read filled.
        /// </summary>
        private int offset = 0, bufferIndex = 0, dataLen = 0;
        private const int MAX_WORD_LEN = 255;
        private const int IO_BUFFER_SIZE = 4096;
        private readonly ICharTermAttribute termAttr;
        private readonly char[] ioBuffer = new char[IO_BUFFER_SIZE];
        private readonly IOffsetAttribute offsetAttr;

        public enum Mode
        {
            Indexing,
            Query
        }
        // IO_BUFFER_SIZE = 4096;  MAX_WORD_LEN = 255
        public MyTokenStream(TextReader input) : base(input)
        {
            offsetAttr = AddAttribute<IOffsetAttribute>();
            termAttr = AddAttribute<ICharTermAttribute>();
        }

        public override bool IncrementToken()
        {
            ClearAttributes();
            int length = 0;
            int start = bufferIndex;
            char[] buffer = termAttr.Buffer;
            bool tagStart = false;
            for (;;)
            {
                // On refill, offset advances by the previous chunk length. For example, after a
                // full first chunk, index 10 of the second chunk gives start 4096 + 10 = 4106.
                if (bufferIndex >= dataLen)
                {
                    offset += dataLen;
                    dataLen = m_input.Read(ioBuffer, 0, ioBuffer.Length);
                    if (dataLen <= 0)
                    {
                        dataLen = 0;
                        // At end of input a pending token is still emitted; only an empty token
                        // ends the stream.
                        if (length > 0)
                            break;
                        return false;
                    }
                    bufferIndex = 0;
                }
                char c = ioBuffer[bufferIndex];
                if (Char.IsLetterOrDigit(c))
                {
                    // The term buffer grows by one slot whenever it is full.
                    if (length == 0)
                        start = offset + bufferIndex;
                    else if (length == buffer.Length)
                        buffer = termAttr.ResizeBuffer(1 + length);
                    buffer[length++] = Normalize(c);
                    ++bufferIndex;
                    if (length == MAX_WORD_LEN)
                        break;
                    continue;
                }
                else if (Char.IsSymbol(c) || Char.IsPunctuation(c))
                {
                    // Inside quotes, symbols join the current token, so "a-b" yields one token
                    // while a-b yields a, - and b. tagStart is local, so whitespace inside quotes
                    // still ends the token and the next call starts unquoted.
                    if (c == '\"')
                    {
                        tagStart = !tagStart;
                    }
                    else if (!tagStart)
                    {
                        if (length > 0)
                        {
                            break;
                        }
                    }
                    if (length == 0)
                        start = offset + bufferIndex;
                    else if (length == buffer.Length)
                        buffer = termAttr.ResizeBuffer(1 + length);
                    buffer[length++] = Normalize(c);
                    ++bufferIndex;

                    if (!tagStart)
                    {
                        break;
                    }
                    continue;
                }
                else
                {
                    // Whitespace and other characters are skipped and end any token in progress.
                    ++bufferIndex;
                    if (length > 0)
                        break;
                }
            }
            termAttr.SetLength(length);
            offsetAttr.SetOffset(CorrectOffset(start), CorrectOffset(start + length));
            return true;
        }

        private char LookAhead(char[] ioBuffer, int dataLen, int bufferIndex)
        {
            if (bufferIndex < dataLen)
            {
                return ioBuffer[bufferIndex];
            }

            return default(char);
        }

        private char Normalize(char c)
        {
            return char.IsUpper(c) ? char.ToLower(c) : c;
        }

        public override void End()
        {
            base.End();
            // After the last empty Read, offset equals the total characters consumed, and that
            // becomes the final offset.
            int finalOffset = CorrectOffset(offset);
            offsetAttr.SetOffset(finalOffset, finalOffset);
        }

        public override void Reset()
        {
            // The base hands the reader set for this run over to m_input.
            base.Reset();
            bufferIndex = 0;
            offset = 0;
            dataLen = 0;
        }
    }
}

/*
 * Read-only, forward-only stream over one record's blob. Each Read runs a fresh query for the Data
 * column of the row whose key column equals the record id, and copies bytes from the current
 * position with GetBytes under sequential access. The length is fetched once in the constructor by
 * a size-only read. Subclasses choose the exception for a missing record or a SqlException, and
 * can observe the error first through a hook. The executer is created once and disposed on Close.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace Enterprise.Common.DatabaseAccess
{
    ///<summary>
    /// Allows to read file stored in a blob field of database.
    ///</summary>
    public abstract class SqlStoredFileStream : Stream
    {
        private long _position;
        private readonly long _length;
        private readonly String _dataTableName;
        private readonly IDatabaseExecuter _executer;
        private readonly int _recordId;
        private readonly String _keyColumnName;
        private const int ContentColumnOrdinal = 0;

        protected SqlStoredFileStream(IDatabaseConnectionFactory connectionFactory, string dataTableName, string keyColumnName, int recordId)
        {
            _dataTableName = dataTableName;
            _keyColumnName = keyColumnName;
            _recordId = recordId;
            _executer = connectionFactory.CreateDatabaseExecuter();

            // GetBytes with a null buffer returns the field's total byte length, so this call
            // yields Length. It also adds that length to _position, which the next line resets to
            // 0.
            _length = InternalRead(null, 0, 0);
            _position = 0;
        }

        public override void Flush()
        {
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException("Seek is not supported");
        }
        public override void SetLength(long value)
        {
            throw new NotSupportedException("SetLength is not supported");
        }
        public override int Read([NullIsOk]byte[] buffer, int offset, int count)
        {
            // Returns the number of bytes copied and advances Position. For example, a 10-byte
            // blob read with count 4 yields 4, 4, 2 and then 0 at the end.
            return (int)InternalRead(buffer, offset, count);
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException("Write is not supported");
        }

        public override bool CanRead
        {
            get { return true; }
        }
        public override bool CanSeek
        {
            get { return false; }
        }
        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get
            {
                return _length;
            }
        }
        public override long Position
        {
            get
            {
                return _position;
            }
            set
            {
                throw new NotSupportedException("Position changing is not supported");
            }
        }

        /// <summary>
        /// Disposes the executer shared by all reads before the base stream is closed.
        /// </summary>
        public override void Close()
        {
            _executer.Dispose();
            base.Close();
        }

        protected abstract void ThrowExceptionOnRecordNotFound(int recordId);
        protected abstract void ThrowExceptionOnReadError(SqlException exception);

        protected virtual void OnReadError(SqlException sqlException)
        {
            
        }

        private long InternalRead([NullIsOk]byte[] buffer, int offset, int count)
        {
            try
            {
                var readSizes = _executer.ExecuteReader(
                    String.Format("select Data from [dbo].{0} where {1} = @Id", QuoteIdentifier(_dataTableName), QuoteIdentifier(_keyColumnName)),
                    new[] { new SqlParameterData("@Id", _recordId) },
                    record => (int)record.GetBytes(ContentColumnOrdinal, _position, buffer, offset, count),
                    CommandBehavior.SequentialAccess).ToArray();

                // Only the first returned row counts; an empty result means the record was not
                // found.
                if (readSizes.Any())
                {
                    _position += readSizes[0];
                    return readSizes[0];
                }

                // If the override returns instead of throwing, execution falls through and 0 is
                // returned.
                ThrowExceptionOnRecordNotFound(_recordId);
            }
            catch (SqlException sqlException)
            {
                // The overridable hook receives the SqlException before ThrowExceptionOnReadError
                // is called.
                OnReadError(sqlException);
                ThrowExceptionOnReadError(sqlException);
            }
            return 0;
        }

        private static string QuoteIdentifier(string identifier)
        {
            // Brackets the name and doubles any ']', so "a]b" becomes "[a]]b]" and null becomes
            // "[]".
            return "[" + (identifier ?? String.Empty).Replace("]", "]]") + "]";
        }
    }
}

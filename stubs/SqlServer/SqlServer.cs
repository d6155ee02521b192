// Stand-in for SQL Server holding the LTDB database, which is not part of this project. It speaks
// as much TDS (7.4) as Mono's SqlClient uses for Cotis: PRELOGIN with no encryption, LOGIN7, and RPC
// sp_executesql with NVARCHAR parameters, and the transaction manager requests that enlisting in an
// ambient transaction sends (Mono's WCF leaves one on the thread that made a call); it answers
//   select * from TABLE where COLUMN = @param [and COLUMN = @param]
// from the table files of a folder (TABLE.tsv: a header line of column names, then one row a line,
// fields separated by tabs), every column as NVARCHAR, and answers anything else with an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Stubs
{
    public class SqlServer
    {
        private const byte PreLogin = 0x12, Login7 = 0x10, Rpc = 0x03, SqlBatch = 0x01, TransactionManager = 0x0E, Reply = 0x04;
        private const int SpExecuteSql = 10;
        private const byte NVarChar = 0xE7;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly Regex Select = new Regex(
            @"^\s*select\s+\*\s+from\s+(\w+)\s+where\s+(\w+)\s*=\s*(@\w+)(?:\s+and\s+(\w+)\s*=\s*(@\w+))?\s*;?\s*$",
            RegexOptions.IgnoreCase);

        private readonly TcpListener listener;
        private readonly string folder;

        public SqlServer(string folder, int port)
        {
            this.folder = Path.GetFullPath(folder);
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Starts listening; each connection is served on a thread of its own.</summary>
        public static SqlServer Start(string folder, int port)
        {
            SqlServer server = new SqlServer(folder, port);
            server.listener.Start();
            new Thread(server.Accept) { IsBackground = true }.Start();
            return server;
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    byte type;
                    byte[] message;
                    long transaction = 0;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        switch (type)
                        {
                            case PreLogin: Send(stream, PreLoginReply()); break;
                            // The LOGIN7 message is read but never examined, so any login name and
                            // password are accepted; SQL Server checks the credentials and answers
                            // a failed login with an error.
                            case Login7: Send(stream, LoginReply()); break;
                            case Rpc: Send(stream, Answer(message)); break;
                            // SQL Server runs any Transact-SQL batch sent as an SQL_BATCH message,
                            // while this stub answers every batch with error 102 and runs nothing.
                            case SqlBatch: Send(stream, Error(102, "The stand-in answers only sp_executesql", 0xFD)); break;
                            case TransactionManager: Send(stream, Transaction(message, ref transaction)); break;
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>One message: the data of its packets up to the one marked end of message; null at the end of the stream.</summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream data = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = new byte[8];
                if (!ReadFully(stream, header, data.Length == 0))
                    return null;
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                ReadFully(stream, body, false);
                data.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return data.ToArray();
            }
        }

        private static bool ReadFully(Stream stream, byte[] buffer, bool endAllowed)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    if (endAllowed && read == 0)
                        return false;
                    throw new IOException("connection closed in the middle of a packet");
                }
            }
            return true;
        }

        /// <summary>Sends a reply message in packets of at most 4096 bytes.</summary>
        private static void Send(Stream stream, byte[] data)
        {
            int offset = 0;
            byte packet = 1;
            do
            {
                int length = Math.Min(4096 - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                byte[] header = { Reply, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
            stream.Flush();
        }

        private static byte[] PreLoginReply()
        {
            // Options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then their data.
            byte[][] options = { new byte[] { 14, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0, 0, 0, 0 }, new byte[] { 0 } };
            MemoryStream reply = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length }, 0, 5);
                offset += options[i].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] option in options)
                reply.Write(option, 0, option.Length);
            return reply.ToArray();
        }

        private static byte[] LoginReply()
        {
            Tokens reply = new Tokens();
            byte[] name = Encoding.Unicode.GetBytes("LTDB stand-in");
            reply.Byte(0xAD);
            reply.UShort(1 + 4 + 1 + name.Length + 4);
            reply.Byte(1);
            reply.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            reply.Byte((byte)(name.Length / 2));
            reply.Bytes(name);
            reply.Bytes(new byte[] { 14, 0, 0, 0 });
            // ENVCHANGE: the database, the packet size, and the collation that parameters are sent in.
            reply.EnvChange(1, Encoding.Unicode.GetBytes("LTDB"), 4);
            reply.EnvChange(4, Encoding.Unicode.GetBytes("4096"), 4);
            reply.EnvChange(7, Collation, Collation.Length);
            reply.Done(0xFD, 0, 0);
            return reply.ToArray();
        }

        /// <summary>
        /// A transaction manager request: begin (5) gives the new transaction's descriptor, commit (7)
        /// and rollback (8) end it; nothing is kept, as the stand-in only reads.
        /// </summary>
        private static byte[] Transaction(byte[] request, ref long transaction)
        {
            int type = BitConverter.ToUInt16(request, BitConverter.ToInt32(request, 0));
            Tokens reply = new Tokens();
            if (type == 5)
            {
                transaction++;
                reply.EnvChange(8, BitConverter.GetBytes(transaction), 8);
            }
            else if (type == 7 || type == 8)
            {
                reply.Byte(0xE3);
                reply.UShort(1 + 1 + 1 + 8);
                reply.Byte((byte)(type + 2));
                reply.Byte(0);
                reply.Byte(8);
                reply.Bytes(BitConverter.GetBytes(transaction));
            }
            else
                return Error(8509, "The stand-in does not take transaction manager request " + type, 0xFD);
            reply.Done(0xFD, 0, 0);
            return reply.ToArray();
        }

        /// <summary>Runs an sp_executesql request and gives its result set, or an error.</summary>
        private byte[] Answer(byte[] request)
        {
            try
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(request), Encoding.Unicode);
                reader.ReadBytes(reader.ReadInt32() - 4);
                ushort nameLength = reader.ReadUInt16();
                // SQL Server takes an RPC that names any stored procedure, or gives the id of any
                // well-known one, while this stub runs only requests that give the id of
                // sp_executesql.
                if (nameLength != 0xFFFF || reader.ReadUInt16() != SpExecuteSql)
                    return Error(2812, "The stand-in runs only sp_executesql", 0xFE);
                reader.ReadUInt16();

                string statement = null;
                Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (int index = 0; reader.BaseStream.Position < reader.BaseStream.Length; index++)
                {
                    string name = new string(reader.ReadChars(reader.ReadByte()));
                    reader.ReadByte();
                    string value = ReadNVarChar(reader);
                    // Index 1 is the parameter declaration string of sp_executesql, which is
                    // skipped. SQL Server parses it and rejects parameters that it does not
                    // declare, while this stub accepts any name.
                    if (index == 0)
                        statement = value;
                    else if (index > 1)
                        parameters[name] = value;
                }
                return Query(statement, parameters);
            }
            catch (NotSupportedException e)
            {
                return Error(8016, e.Message, 0xFE);
            }
        }

        private static string ReadNVarChar(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            // SQL Server accepts parameters of every data type, while this stub accepts only
            // NVARCHAR.
            if (type != NVarChar)
                throw new NotSupportedException("The stand-in takes only NVARCHAR parameters, not type 0x" + type.ToString("X2"));
            ushort maxLength = reader.ReadUInt16();
            reader.ReadBytes(5);
            if (maxLength != 0xFFFF)
            {
                ushort length = reader.ReadUInt16();
                return length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
            }
            if (reader.ReadUInt64() == ulong.MaxValue)
                return null;
            MemoryStream value = new MemoryStream();
            for (int chunk; (chunk = reader.ReadInt32()) != 0; )
                value.Write(reader.ReadBytes(chunk), 0, chunk);
            return Encoding.Unicode.GetString(value.ToArray());
        }

        private byte[] Query(string statement, Dictionary<string, string> parameters)
        {
            Match match = Select.Match(statement ?? "");
            if (!match.Success)
                return Error(102, "The stand-in answers only select * from TABLE where COLUMN = @param [and COLUMN = @param]", 0xFE);
            string table = match.Groups[1].Value;
            string path = Path.Combine(folder, table + ".tsv");
            if (!File.Exists(path))
                return Error(208, "Invalid object name '" + table + "'.", 0xFE);

            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            string[] columns = lines[0].Split('\t');
            List<int> conditionColumns = new List<int>();
            List<string> conditionValues = new List<string>();
            // The statement allows at most two conditions joined by "and", in groups 2–3 and 4–5
            // of the pattern. SQL Server accepts any Transact-SQL query here.
            for (int group = 2; group <= 4 && match.Groups[group].Success; group += 2)
            {
                int column = Array.FindIndex(columns, c => string.Equals(c, match.Groups[group].Value, StringComparison.OrdinalIgnoreCase));
                if (column < 0)
                    return Error(207, "Invalid column name '" + match.Groups[group].Value + "'.", 0xFE);
                string value;
                if (!parameters.TryGetValue(match.Groups[group + 1].Value, out value))
                    return Error(137, "Must declare the scalar variable \"" + match.Groups[group + 1].Value + "\".", 0xFE);
                conditionColumns.Add(column);
                conditionValues.Add(value);
            }

            Tokens reply = new Tokens();
            reply.Byte(0x81);
            reply.UShort(columns.Length);
            foreach (string column in columns)
            {
                // Each column is described as NVARCHAR in one collation, whatever its data. SQL
                // Server reports each column's own type and collation.
                reply.Bytes(new byte[] { 0, 0, 0, 0, 0x09, 0x00, NVarChar, 0x40, 0x1F });
                reply.Bytes(Collation);
                reply.Byte((byte)column.Length);
                reply.Bytes(Encoding.Unicode.GetBytes(column));
            }
            int rows = 0;
            for (int line = 1; line < lines.Length; line++)
            {
                if (lines[line].Length == 0)
                    continue;
                string[] fields = lines[line].Split('\t');
                bool matches = true;
                for (int i = 0; i < conditionColumns.Count; i++)
                    matches &= conditionValues[i] != null && conditionColumns[i] < fields.Length && fields[conditionColumns[i]] == conditionValues[i];
                if (!matches)
                    continue;
                reply.Byte(0xD1);
                for (int column = 0; column < columns.Length; column++)
                {
                    byte[] value = Encoding.Unicode.GetBytes(column < fields.Length ? fields[column] : "");
                    reply.UShort(value.Length);
                    reply.Bytes(value);
                }
                rows++;
            }
            reply.Done(0xFF, 0x10, rows);
            reply.Byte(0x79);
            reply.Bytes(new byte[4]);
            reply.Done(0xFE, 0, 0);
            return reply.ToArray();
        }

        /// <summary>An ERROR token, then a DONE (0xFD) or DONEPROC (0xFE) that marks the error.</summary>
        private static byte[] Error(int number, string message, byte done)
        {
            Tokens reply = new Tokens();
            byte[] text = Encoding.Unicode.GetBytes(message);
            reply.Byte(0xAA);
            reply.UShort(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4);
            reply.Bytes(BitConverter.GetBytes(number));
            reply.Byte(1);
            reply.Byte(16);
            reply.UShort(message.Length);
            reply.Bytes(text);
            reply.Byte(0);
            reply.Byte(0);
            reply.Bytes(new byte[] { 1, 0, 0, 0 });
            reply.Done(done, 0x02, 0);
            return reply.ToArray();
        }

        /// <summary>A token stream, little-endian.</summary>
        private class Tokens : MemoryStream
        {
            public void Byte(byte value) { WriteByte(value); }
            public void Bytes(byte[] value) { Write(value, 0, value.Length); }
            public void UShort(int value) { Bytes(BitConverter.GetBytes((ushort)value)); }

            public void EnvChange(byte type, byte[] value, int length)
            {
                Byte(0xE3);
                UShort(1 + 1 + value.Length + 1);
                Byte(type);
                Byte((byte)length);
                Bytes(value);
                Byte(0);
            }

            public void Done(byte token, int status, long rows)
            {
                Byte(token);
                UShort(status);
                UShort(0);
                Bytes(BitConverter.GetBytes(rows));
            }
        }

        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LTDB");
            int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
            Start(folder, port);
            Console.WriteLine("SQL Server stand-in: serving the tables of " + Path.GetFullPath(folder) + " on 127.0.0.1:" + port);
            new ManualResetEvent(false).WaitOne();
        }
    }
}

// Stand-in for the 3D view, a renderer that is not part of this project. It listens on
// 127.0.0.1:6666, reads the NUL-ended windows-1250 strings that NVGClient sends, answers one byte
// after each item of a layer, writes one line a command or item (its fields separated by tabs) to a
// log file, and keeps each unit bitmap it receives in a folder. It draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class View3D
    {
        public const int Port = 6666;

        private static readonly Encoding Text = Encoding.GetEncoding("windows-1250");

        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
        private readonly TextWriter log;
        private readonly string bitmaps;

        public View3D(string logFile, string bitmapsFolder)
        {
            log = TextWriter.Synchronized(new StreamWriter(logFile, true, new UTF8Encoding(false)) { AutoFlush = true });
            bitmaps = bitmapsFolder;
            Directory.CreateDirectory(bitmaps);
        }

        /// <summary>Starts listening and serves the connections, one after another, on a background thread.</summary>
        public static View3D Start(string logFile, string bitmapsFolder)
        {
            View3D view = new View3D(logFile, bitmapsFolder);
            view.listener.Start();
            new Thread(view.Serve) { IsBackground = true }.Start();
            return view;
        }

        public void Stop()
        {
            listener.Stop();
            log.Close();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                using (client)
                {
                    try { Session(client.GetStream()); }
                    catch (EndOfStreamException) { log.WriteLine("error\tconnection closed in the middle of a message"); }
                    catch (IOException e) { log.WriteLine("error\t" + e.Message); }
                }
            }
        }

        /// <summary>One connection: one command, or a layer of items up to "end".</summary>
        private void Session(Stream stream)
        {
            string command = ReadString(stream, true);
            if (command == null)
                return;
            switch (command)
            {
                case "deletelayers": Log(command); break;
                case "showlayer":
                case "hidelayer": Log(command, ReadStrings(stream, 1)); break;
                case "setlayeralpha":
                case "movetoposition": Log(command, ReadStrings(stream, 2)); break;
                case "newlayer":
                    string[] layer = ReadStrings(stream, 3);
                    Log(command, layer);
                    string item;
                    while ((item = ReadString(stream, false)) != "end")
                    {
                        Log(item, ReadItem(stream, item));
                        stream.WriteByte(1);
                    }
                    Log("end", layer[0]);
                    break;
                default: Log("unknown", command); break;
            }
        }

        /// <summary>The fields of one item, by its type.</summary>
        private string[] ReadItem(Stream stream, string type)
        {
            List<string> fields = new List<string>();
            switch (type)
            {
                case "arrowType": fields.AddRange(ReadStrings(stream, 3)); AddPoints(stream, fields, 2); break;
                case "multipointType2points": fields.AddRange(ReadStrings(stream, 2)); AddPoints(stream, fields, 2); break;
                case "multipointType1":
                case "multipointType2":
                case "multipointType3": fields.AddRange(ReadStrings(stream, 2)); AddPoints(stream, fields, 3); break;
                case "multipointType4points": fields.AddRange(ReadStrings(stream, 2)); AddPoints(stream, fields, 4); break;
                case "polylineType":
                case "polygonType":
                    fields.AddRange(ReadStrings(stream, 4));
                    AddPoints(stream, fields, int.Parse(fields[3]));
                    break;
                case "pointType": fields.AddRange(ReadStrings(stream, 4)); break;
                case "unitType":
                    fields.AddRange(ReadStrings(stream, 11));
                    fields.Add(ReceiveBitmap(stream, fields[10]));
                    break;
                default: throw new IOException("unknown item type " + type);
            }
            return fields.ToArray();
        }

        private void AddPoints(Stream stream, List<string> fields, int count)
        {
            for (int i = 0; i < count; i++)
            {
                string[] xy = ReadStrings(stream, 2);
                fields.Add(xy[0] + "," + xy[1]);
            }
        }

        /// <summary>Reads the bitmap's chunks (2-byte big-endian size, then the bytes; a chunk under 1024 bytes is the last) and keeps it.</summary>
        private string ReceiveBitmap(Stream stream, string path)
        {
            string file = Path.Combine(bitmaps, Path.GetFileName(path.Replace('\\', '/')));
            using (FileStream output = File.Create(file))
            {
                int size;
                do
                {
                    size = (ReadByte(stream) << 8) | ReadByte(stream);
                    byte[] chunk = new byte[size];
                    for (int read = 0; read < size; read++)
                        chunk[read] = (byte)ReadByte(stream);
                    output.Write(chunk, 0, size);
                } while (size == 1024);
            }
            return file;
        }

        private string[] ReadStrings(Stream stream, int count)
        {
            string[] strings = new string[count];
            for (int i = 0; i < count; i++)
                strings[i] = ReadString(stream, false);
            return strings;
        }

        /// <summary>A NUL-ended string; null at a clean end of the stream when one is allowed.</summary>
        private static string ReadString(Stream stream, bool endAllowed)
        {
            MemoryStream bytes = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) != 0)
            {
                if (b < 0)
                {
                    if (endAllowed && bytes.Length == 0)
                        return null;
                    throw new EndOfStreamException();
                }
                bytes.WriteByte((byte)b);
            }
            return Text.GetString(bytes.ToArray());
        }

        private static int ReadByte(Stream stream)
        {
            int b = stream.ReadByte();
            if (b < 0)
                throw new EndOfStreamException();
            return b;
        }

        private void Log(string command, params string[] fields)
        {
            log.WriteLine(command + (fields.Length > 0 ? "\t" + string.Join("\t", fields) : ""));
        }

        public static void Main(string[] args)
        {
            string logFile = args.Length > 0 ? args[0] : "view3d.log";
            string bitmapsFolder = args.Length > 1 ? args[1] : "view3d-bitmaps";
            Start(logFile, bitmapsFolder);
            Console.WriteLine("3D view stand-in: listening on 127.0.0.1:" + Port + ", log " + Path.GetFullPath(logFile) + ", bitmaps " + Path.GetFullPath(bitmapsFolder));
            new ManualResetEvent(false).WaitOne();
        }
    }
}

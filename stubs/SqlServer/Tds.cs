// Stand-in for SQL Server: the TDS 7.4 side. It speaks what System.Data.SqlClient needs: PRELOGIN
// without encryption, LOGIN7, SQL batches, RPC calls with typed parameters, transaction-manager
// requests, result sets, row counts, return values and errors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>TYPE_INFO of a column or parameter, as TDS writes it.</summary>
    public class TdsType
    {
        public byte Id;
        public int MaxLength;      // byte/ushort/int length of the type, -1 for PLP (max)
        public byte Precision, Scale;
        public byte[] Collation;

        public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, DECIMALN = 0x6A, NUMERICN = 0x6C, MONEYN = 0x6E,
            DATETIMN = 0x6F, DATEN = 0x28, TIMEN = 0x29, DATETIME2N = 0x2A, DATETIMEOFFSETN = 0x2B, GUID = 0x24,
            BIGVARBIN = 0xA5, BIGVARCHR = 0xA7, BIGBINARY = 0xAD, BIGCHAR = 0xAF, NVARCHAR = 0xE7, NCHAR = 0xEF,
            TEXT = 0x23, NTEXT = 0x63, IMAGE = 0x22,
            INT1 = 0x30, BIT = 0x32, INT2 = 0x34, INT4 = 0x38, DATETIM4 = 0x3A, FLT4 = 0x3B, MONEY = 0x3C,
            DATETIME = 0x3D, FLT8 = 0x3E, MONEY4 = 0x7A, INT8 = 0x7F;

        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public static TdsType Int(int size) => new TdsType { Id = INTN, MaxLength = size };
        public static TdsType Bit() => new TdsType { Id = BITN, MaxLength = 1 };
        public static TdsType Float() => new TdsType { Id = FLTN, MaxLength = 8 };
        public static TdsType Decimal(byte scale) => new TdsType { Id = DECIMALN, MaxLength = 17, Precision = 38, Scale = scale };
        public static TdsType DateTime() => new TdsType { Id = DATETIMN, MaxLength = 8 };
        public static TdsType NVarChar(bool max) => new TdsType { Id = NVARCHAR, MaxLength = max ? -1 : 8000, Collation = DefaultCollation };
        public static TdsType VarBinary(bool max) => new TdsType { Id = BIGVARBIN, MaxLength = max ? -1 : 8000 };

        bool IsChar => Id == BIGVARCHR || Id == BIGCHAR || Id == TEXT;
        bool IsNChar => Id == NVARCHAR || Id == NCHAR || Id == NTEXT;
        bool IsUShortLen => Id == BIGVARBIN || Id == BIGVARCHR || Id == BIGBINARY || Id == BIGCHAR || Id == NVARCHAR || Id == NCHAR;
        bool IsLongLen => Id == TEXT || Id == NTEXT || Id == IMAGE;

        static int FixedSize(byte id) => id switch
        {
            INT1 => 1, BIT => 1, INT2 => 2, INT4 => 4, DATETIM4 => 4, FLT4 => 4, MONEY4 => 4,
            MONEY => 8, DATETIME => 8, FLT8 => 8, INT8 => 8, 0x1F => 0, _ => -1
        };

        public static TdsType Read(TdsReader r)
        {
            var t = new TdsType { Id = r.Byte() };
            if (FixedSize(t.Id) >= 0) { t.MaxLength = FixedSize(t.Id); return t; }
            switch (t.Id)
            {
                case DATEN: break;
                case TIMEN: case DATETIME2N: case DATETIMEOFFSETN: t.Scale = r.Byte(); break;
                case DECIMALN: case NUMERICN: t.MaxLength = r.Byte(); t.Precision = r.Byte(); t.Scale = r.Byte(); break;
                case GUID: case INTN: case BITN: case FLTN: case MONEYN: case DATETIMN: t.MaxLength = r.Byte(); break;
                default:
                    if (t.IsUShortLen) { int l = r.UShort(); t.MaxLength = l == 0xFFFF ? -1 : l; }
                    else if (t.IsLongLen) t.MaxLength = r.Int();
                    else throw new TSqlException($"Tipo TDS no soportado: 0x{t.Id:X2}");
                    if (t.IsChar || t.IsNChar) t.Collation = r.Bytes(5);
                    break;
            }
            return t;
        }

        public void Write(TdsWriter w)
        {
            w.Byte(Id);
            if (FixedSize(Id) >= 0) return;
            switch (Id)
            {
                case DATEN: return;
                case TIMEN: case DATETIME2N: case DATETIMEOFFSETN: w.Byte(Scale); return;
                case DECIMALN: case NUMERICN: w.Byte((byte)MaxLength); w.Byte(Precision); w.Byte(Scale); return;
                case GUID: case INTN: case BITN: case FLTN: case MONEYN: case DATETIMN: w.Byte((byte)MaxLength); return;
            }
            if (IsUShortLen) w.UShort(MaxLength < 0 ? 0xFFFF : MaxLength);
            else w.Int(MaxLength);
            if (IsChar || IsNChar) w.Bytes(Collation ?? DefaultCollation);
        }

        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        /// <summary>Reads a value of this type: long, bool, double, decimal, DateTime, string, byte[], Guid or null.</summary>
        public object ReadValue(TdsReader r)
        {
            int fixedSize = FixedSize(Id);
            int len;
            if (fixedSize >= 0) len = fixedSize;
            else if (MaxLength < 0 && IsUShortLen) return ReadPlp(r);
            else if (IsUShortLen) { len = r.UShort(); if (len == 0xFFFF) return null; }
            else if (IsLongLen) { len = r.Int(); if (len == -1) return null; }
            else { len = r.Byte(); if (len == 0) return null; }
            byte[] b = r.Bytes(len);
            return Decode(b);
        }

        object ReadPlp(TdsReader r)
        {
            ulong total = r.ULong();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int chunk = r.Int(); chunk != 0; chunk = r.Int()) ms.Write(r.Bytes(chunk));
            return Decode(ms.ToArray());
        }

        object Decode(byte[] b)
        {
            switch (Id)
            {
                case INT1: case INT2: case INT4: case INT8: case INTN:
                    return b.Length switch { 1 => (long)b[0], 2 => (long)BitConverter.ToInt16(b), 4 => (long)BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
                case BIT: case BITN: return b[0] != 0;
                case FLT4: case FLT8: case FLTN: return b.Length == 4 ? (double)BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                case MONEY: case MONEY4: case MONEYN:
                    long m = b.Length == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                    return m / 10000m;
                case DECIMALN: case NUMERICN:
                    var mag = new byte[16];
                    Array.Copy(b, 1, mag, 0, b.Length - 1);
                    var d = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), b[0] == 0, Scale);
                    return d;
                case DATETIME: case DATETIMN: case DATETIM4:
                    if (b.Length == 4) return Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0);
                case DATEN: return DateFrom3(b, 0);
                case DATETIME2N: case DATETIMEOFFSETN:
                    int tl = ScaleBytes(Scale);
                    return DateFrom3(b, tl).Add(TimeFrom(b, tl));
                case TIMEN: return TimeFrom(b, b.Length).ToString();
                case GUID: return new Guid(b);
                case BIGVARCHR: case BIGCHAR: case TEXT: return Encoding.Latin1.GetString(b);
                case NVARCHAR: case NCHAR: case NTEXT: return Encoding.Unicode.GetString(b);
                default: return b;
            }
        }

        static int ScaleBytes(byte scale) => scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
        static DateTime DateFrom3(byte[] b, int o) => new DateTime(1, 1, 1).AddDays(b[o] | b[o + 1] << 8 | b[o + 2] << 16);
        TimeSpan TimeFrom(byte[] b, int len)
        {
            long v = 0;
            for (int i = len - 1; i >= 0; i--) v = (v << 8) | b[i];
            for (int s = Scale; s < 7; s++) v *= 10;
            return new TimeSpan(v);
        }

        /// <summary>Writes a value in this type; the value is converted first.</summary>
        public void WriteValue(TdsWriter w, object v)
        {
            if (v is DBNull) v = null;
            int fixedSize = FixedSize(Id);
            byte[] b = v == null ? null : Encode(v);
            if (fixedSize >= 0) { w.Bytes(b ?? new byte[fixedSize]); return; }
            if (MaxLength < 0 && IsUShortLen)
            {
                if (b == null) { w.ULong(ulong.MaxValue); return; }
                w.ULong((ulong)b.Length);
                if (b.Length > 0) { w.Int(b.Length); w.Bytes(b); }
                w.Int(0);
            }
            else if (IsUShortLen) { if (b == null) w.UShort(0xFFFF); else { w.UShort(b.Length); w.Bytes(b); } }
            else if (IsLongLen) { if (b == null) w.Int(-1); else { w.Int(b.Length); w.Bytes(b); } }
            else { if (b == null) w.Byte(0); else { w.Byte((byte)b.Length); w.Bytes(b); } }
        }

        byte[] Encode(object v)
        {
            switch (Id)
            {
                case INT1: case INT2: case INT4: case INT8: case INTN:
                    long l = Valores.ToLong(v);
                    int size = MaxLength > 0 ? MaxLength : FixedSize(Id);
                    return size switch { 1 => new[] { (byte)l }, 2 => BitConverter.GetBytes((short)l), 4 => BitConverter.GetBytes((int)l), _ => BitConverter.GetBytes(l) };
                case BIT: case BITN: return new[] { (byte)(Valores.ToLong(v) != 0 ? 1 : 0) };
                case FLT4: return BitConverter.GetBytes((float)Valores.ToDouble(v));
                case FLT8: case FLTN: return MaxLength == 4 ? BitConverter.GetBytes((float)Valores.ToDouble(v)) : BitConverter.GetBytes(Valores.ToDouble(v));
                case MONEY: case MONEYN: case MONEY4:
                    long m = (long)Math.Round(Valores.ToDecimal(v) * 10000m);
                    if (MaxLength == 4 || Id == MONEY4) return BitConverter.GetBytes((int)m);
                    var mb = new byte[8];
                    BitConverter.GetBytes((int)(m >> 32)).CopyTo(mb, 0);
                    BitConverter.GetBytes((uint)m).CopyTo(mb, 4);
                    return mb;
                case DECIMALN: case NUMERICN:
                    decimal d = Math.Round(Valores.ToDecimal(v), Scale);
                    decimal scaled = Math.Abs(d);
                    for (int i = 0; i < Scale; i++) scaled *= 10;
                    int[] bits = decimal.GetBits(decimal.Truncate(scaled));
                    var db = new byte[MaxLength];
                    db[0] = (byte)(d < 0 ? 0 : 1);
                    var mag = new byte[16];
                    for (int i = 0; i < 3; i++) BitConverter.GetBytes(bits[i]).CopyTo(mag, i * 4);
                    Array.Copy(mag, 0, db, 1, MaxLength - 1);
                    return db;
                case DATETIME: case DATETIMN:
                    DateTime dt = Valores.ToDateTime(v);
                    var r = new byte[8];
                    BitConverter.GetBytes((dt.Date - Base1900).Days).CopyTo(r, 0);
                    BitConverter.GetBytes((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 3 / 10)).CopyTo(r, 4);
                    return r;
                case DATEN:
                    int days = (Valores.ToDateTime(v).Date - new DateTime(1, 1, 1)).Days;
                    return new[] { (byte)days, (byte)(days >> 8), (byte)(days >> 16) };
                case BIGVARCHR: case BIGCHAR: case TEXT: return Encoding.Latin1.GetBytes(Valores.ToText(v));
                case NVARCHAR: case NCHAR: case NTEXT: return Encoding.Unicode.GetBytes(Valores.ToText(v));
                case GUID: return (v is Guid g ? g : Guid.Parse(Valores.ToText(v))).ToByteArray();
                default: return v as byte[] ?? Encoding.UTF8.GetBytes(Valores.ToText(v));
            }
        }
    }

    public class TdsReader
    {
        readonly byte[] data;
        public int Pos;
        public TdsReader(byte[] data) { this.data = data; }
        public bool End => Pos >= data.Length;
        public byte Peek => data[Pos];
        public byte Byte() => data[Pos++];
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(data, Pos, b, 0, n); Pos += n; return b; }
        public int UShort() { int v = data[Pos] | data[Pos + 1] << 8; Pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, Pos); Pos += 4; return v; }
        public ulong ULong() { ulong v = BitConverter.ToUInt64(data, Pos); Pos += 8; return v; }
        public string UnicodeChars(int n) => Encoding.Unicode.GetString(Bytes(n * 2));
        public string BVarChar() => UnicodeChars(Byte());
        public string UsVarChar() => UnicodeChars(UShort());
        public string Rest() => Encoding.Unicode.GetString(data, Pos, data.Length - Pos);
        /// <summary>Skips ALL_HEADERS (the shared database has one transaction at a time).</summary>
        public void SkipAllHeaders() { int total = BitConverter.ToInt32(data, Pos); Pos += total; }
    }

    public class TdsWriter
    {
        public readonly MemoryStream Stream = new MemoryStream();
        public void Byte(byte b) => Stream.WriteByte(b);
        public void Bytes(byte[] b) => Stream.Write(b, 0, b.Length);
        public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
        public void Int(int v) => Bytes(BitConverter.GetBytes(v));
        public void ULong(ulong v) => Bytes(BitConverter.GetBytes(v));
        public void Long(long v) => Bytes(BitConverter.GetBytes(v));
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        public const ushort DONE_FINAL = 0, DONE_MORE = 1, DONE_ERROR = 2, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        public const byte TOKEN_DONE = 0xFD, TOKEN_DONEPROC = 0xFE, TOKEN_DONEINPROC = 0xFF;

        public void Done(byte token, int status, int curCmd, long count)
        {
            Byte(token); UShort(status); UShort(curCmd); Long(count);
        }

        public void EnvChange(byte type, byte[] nuevo, byte[] viejo)
        {
            Byte(0xE3);
            UShort(3 + nuevo.Length + viejo.Length);
            Byte(type);
            Byte((byte)nuevo.Length); Bytes(nuevo);
            Byte((byte)viejo.Length); Bytes(viejo);
        }

        public void EnvChange(byte type, string nuevo, string viejo)
        {
            Byte(0xE3);
            UShort(3 + 2 * (nuevo.Length + viejo.Length));
            Byte(type);
            BVarChar(nuevo);
            BVarChar(viejo);
        }

        public void Error(int number, byte severity, string message, string proc)
        {
            var body = new TdsWriter();
            body.Int(number); body.Byte(1); body.Byte(severity);
            // The server name is always the same fixed text and the line number is always 1,
            // unlike SQL Server, which reports its own server name and the line of the batch or
            // procedure where the error was raised.
            body.UsVarChar(message); body.BVarChar("LANMEFEN"); body.BVarChar(proc ?? ""); body.Int(1);
            Byte(0xAA); UShort((int)body.Stream.Length); Bytes(body.Stream.ToArray());
        }

        public void ColMetadata(IList<Columna> columnas)
        {
            Byte(0x81); UShort(columnas.Count);
            foreach (var c in columnas)
            {
                Int(0); UShort(0x0009); c.Tipo.Write(this); BVarChar(c.Nombre);
            }
        }

        public void Row(IList<Columna> columnas, object[] fila)
        {
            Byte(0xD1);
            for (int i = 0; i < columnas.Count; i++) columnas[i].Tipo.WriteValue(this, fila[i]);
        }
    }

    public class Columna
    {
        public string Nombre;
        public TdsType Tipo;
    }

    /// <summary>One client connection: reads its messages and answers them.</summary>
    public class TdsSession
    {
        const byte PKT_BATCH = 0x01, PKT_RPC = 0x03, PKT_REPLY = 0x04, PKT_ATTENTION = 0x06, PKT_TRANSMGR = 0x0E,
            PKT_LOGIN7 = 0x10, PKT_PRELOGIN = 0x12;
        const int PacketSize = 4096;
        static long siguienteTransaccion;

        readonly NetworkStream red;
        readonly Motor motor;
        byte[] transaccion;

        public TdsSession(TcpClient cliente, Motor motor)
        {
            red = cliente.GetStream();
            this.motor = motor;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte tipo;
                    byte[] mensaje = ReadMessage(out tipo);
                    if (mensaje == null) break;
                    TdsWriter w = new TdsWriter();
                    // Every request of every session runs inside one lock on the shared engine, so
                    // no two requests are ever processed at the same time, unlike SQL Server,
                    // which runs sessions concurrently.
                    lock (motor)
                    {
                        switch (tipo)
                        {
                            case PKT_PRELOGIN: PreLogin(w); break;
                            case PKT_LOGIN7: Login(w); break;
                            case PKT_BATCH: Batch(new TdsReader(mensaje), w); break;
                            case PKT_RPC: Rpc(new TdsReader(mensaje), w); break;
                            case PKT_TRANSMGR: TransMgr(new TdsReader(mensaje), w); break;
                            case PKT_ATTENTION: w.Done(TdsWriter.TOKEN_DONE, TdsWriter.DONE_ATTN, 0, 0); break;
                            default: throw new IOException("Mensaje TDS desconocido " + tipo);
                        }
                    }
                    Send(w.Stream.ToArray());
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                if (transaccion != null) lock (motor) motor.Rollback();
                red.Close();
            }
        }

        byte[] ReadMessage(out byte tipo)
        {
            tipo = 0;
            var ms = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadExact(header, 8)) return null;
                tipo = header[0];
                int len = header[2] << 8 | header[3];
                var body = new byte[len - 8];
                if (!ReadExact(body, body.Length)) return null;
                ms.Write(body);
                if ((header[1] & 0x01) != 0) return ms.ToArray();
            }
        }

        bool ReadExact(byte[] buf, int n)
        {
            int off = 0;
            while (off < n)
            {
                int r = red.Read(buf, off, n - off);
                if (r <= 0) return false;
                off += r;
            }
            return true;
        }

        void Send(byte[] payload)
        {
            int off = 0, id = 1;
            do
            {
                int n = Math.Min(PacketSize - 8, payload.Length - off);
                bool last = off + n >= payload.Length;
                var pkt = new byte[n + 8];
                pkt[0] = PKT_REPLY; pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                // Header bytes 4 and 5 stay zero, so no session id is reported in replies, unlike
                // SQL Server, which puts the SPID of the connection there.
                pkt[6] = (byte)id++;
                Array.Copy(payload, off, pkt, 8, n);
                red.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < payload.Length);
        }

        void PreLogin(TdsWriter w)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
            byte[][] datos = { new byte[] { 14, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = datos.Length * 5 + 1;
            for (int i = 0; i < datos.Length; i++)
            {
                w.Byte((byte)i); w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte(0); w.Byte((byte)datos[i].Length);
                offset += datos[i].Length;
            }
            w.Byte(0xFF);
            foreach (var d in datos) w.Bytes(d);
        }

        /// <summary>
        /// The LOGIN7 body is never read, so any user name, password and database are accepted and
        /// the reply always switches to database Lanmefen, unlike SQL Server, which checks the
        /// login and answers with an error token instead of LOGINACK when it fails.
        /// </summary>
        void Login(TdsWriter w)
        {
            w.EnvChange(1, "Lanmefen", "master");
            w.EnvChange(7, TdsType.DefaultCollation, new byte[0]);
            // The packet size is fixed at 4096 in both the new and old values, whatever size the
            // client asked for in LOGIN7, unlike SQL Server, which normally takes the size the
            // client requests.
            w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
            var ack = new TdsWriter();
            ack.Byte(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 14, 0, 0, 0 });
            w.Byte(0xAD); w.UShort((int)ack.Stream.Length); w.Bytes(ack.Stream.ToArray());
            w.Done(TdsWriter.TOKEN_DONE, TdsWriter.DONE_FINAL, 0, 0);
        }

        void Batch(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            var salida = new Salida(w, false);
            try { motor.EjecutarLote(r.Rest(), salida); }
            catch (TSqlException ex) { salida.Error(ex, null); }
            salida.Fin(TdsWriter.TOKEN_DONE);
        }

        void Rpc(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            int nameLen = r.UShort();
            string nombre = nameLen == 0xFFFF ? "#" + r.UShort() : r.UnicodeChars(nameLen);
            r.UShort();
            var parametros = new List<ParametroRpc>();
            while (!r.End && r.Peek != 0x80 && r.Peek != 0xFF)
            {
                var p = new ParametroRpc { Nombre = r.BVarChar(), Estado = r.Byte() };
                p.Tipo = TdsType.Read(r);
                p.Valor = p.Tipo.ReadValue(r);
                parametros.Add(p);
            }
            var salida = new Salida(w, true);
            int retorno = 0;
            try
            {
                if (nombre == "#10") retorno = motor.EjecutarSql(parametros, salida);
                else retorno = motor.EjecutarProcedimiento(nombre, parametros, salida);
            }
            catch (TSqlException ex) { salida.Error(ex, nombre); }
            if (!salida.HuboError)
            {
                w.Byte(0x79); w.Int(retorno);
                for (int i = 0; i < parametros.Count; i++)
                {
                    var p = parametros[i];
                    if ((p.Estado & 1) == 0) continue;
                    w.Byte(0xAC); w.UShort(i); w.BVarChar(p.Nombre); w.Byte(1); w.Int(0); w.UShort(1);
                    p.Tipo.Write(w);
                    p.Tipo.WriteValue(w, p.Valor);
                }
            }
            salida.Fin(TdsWriter.TOKEN_DONEPROC);
        }

        void TransMgr(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            int request = r.UShort();
            switch (request)
            {
                case 5: // TM_BEGIN_XACT
                    motor.Begin();
                    // Transaction descriptors come from one counter shared by all sessions, and
                    // the ALL_HEADERS descriptor of later requests is skipped, so a request is
                    // never matched to its transaction; SQL Server uses that descriptor to tie
                    // each request to its transaction.
                    transaccion = BitConverter.GetBytes(++siguienteTransaccion);
                    w.EnvChange(8, transaccion, new byte[0]);
                    break;
                case 7: // TM_COMMIT_XACT
                case 8: // TM_ROLLBACK_XACT
                    if (request == 7) motor.Commit(); else motor.Rollback();
                    w.EnvChange((byte)(request == 7 ? 10 : 9), new byte[0], transaccion ?? new byte[8]);
                    transaccion = null;
                    break;
                // This request gets only a bare DONE with no DTC address, and any other request
                // gets error 8525, so distributed transactions cannot be enlisted, unlike SQL
                // Server, which can take part in them through MSDTC.
                case 0: // TM_GET_DTC_ADDRESS
                    break;
                default:
                    w.Error(8525, 16, "Transacciones distribuidas no soportadas.", null);
                    w.Done(TdsWriter.TOKEN_DONE, TdsWriter.DONE_ERROR, 0, 0);
                    return;
            }
            w.Done(TdsWriter.TOKEN_DONE, TdsWriter.DONE_FINAL, 0, 0);
        }
    }

    public class ParametroRpc
    {
        public string Nombre;
        public byte Estado;
        public TdsType Tipo;
        public object Valor;
    }

    /// <summary>Where a request writes its result sets, row counts and errors.</summary>
    public class Salida
    {
        readonly TdsWriter w;
        readonly bool enProcedimiento;
        public bool HuboError;

        public Salida(TdsWriter w, bool enProcedimiento)
        {
            this.w = w;
            this.enProcedimiento = enProcedimiento;
        }

        byte TokenSentencia => enProcedimiento ? TdsWriter.TOKEN_DONEINPROC : TdsWriter.TOKEN_DONE;

        public void Resultado(List<Columna> columnas, List<object[]> filas)
        {
            w.ColMetadata(columnas);
            foreach (var f in filas) w.Row(columnas, f);
            w.Done(TokenSentencia, TdsWriter.DONE_MORE | TdsWriter.DONE_COUNT, 0xC1, filas.Count);
        }

        public void Conteo(int curCmd, long filas)
        {
            w.Done(TokenSentencia, TdsWriter.DONE_MORE | TdsWriter.DONE_COUNT, curCmd, filas);
        }

        public void Error(TSqlException ex, string proc)
        {
            w.Error(ex.Numero, ex.Severidad, ex.Message, proc);
            HuboError = true;
        }

        public void Fin(byte token)
        {
            w.Done(token, HuboError ? TdsWriter.DONE_ERROR : TdsWriter.DONE_FINAL, 0, 0);
        }
    }
}

// Stand-in for SQL Server: the T-SQL side. It parses the T-SQL that the product's scripts use
// (schemas, tables, procedures with parameters and OUTPUT, BEGIN/END, IF/ELSE, WHILE, DECLARE, SET,
// SELECT assignment, SELECT/INSERT/UPDATE/DELETE, RETURN, RAISERROR) and runs each statement on
// SQLite, one attached in-memory database per schema, with the variables bound as parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TSqlException : Exception
    {
        public readonly int Numero;
        public readonly byte Severidad;
        public TSqlException(string mensaje, int numero = 50000, byte severidad = 16) : base(mensaje)
        {
            Numero = numero;
            Severidad = severidad;
        }
    }

    /// <summary>Conversions between the TDS values, the declared T-SQL types and SQLite's storage.</summary>
    public static class Valores
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        const string FormatoFecha = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// A text with a fraction, such as '1.5', becomes 1 here by truncation, while SQL Server
        /// fails with error 245 when it converts such a varchar to an integer type. A DATETIME is
        /// also cut down to whole days here, while SQL Server rounds it to the nearest day.
        /// </summary>
        public static long ToLong(object v) => v switch
        {
            bool b => b ? 1 : 0,
            string s => s.Trim().Length == 0 ? 0 : long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out long l) ? l : (long)decimal.Parse(s, NumberStyles.Float, Inv),
            DateTime d => (long)(d - new DateTime(1900, 1, 1)).TotalDays,
            double d => (long)d,
            decimal m => (long)m,
            _ => Convert.ToInt64(v, Inv)
        };

        public static double ToDouble(object v) => v switch
        {
            bool b => b ? 1 : 0,
            string s => double.Parse(s, NumberStyles.Float, Inv),
            _ => Convert.ToDouble(v, Inv)
        };

        public static decimal ToDecimal(object v) => v switch
        {
            bool b => b ? 1 : 0,
            string s => decimal.Parse(s, NumberStyles.Float, Inv),
            double d => (decimal)d,
            _ => Convert.ToDecimal(v, Inv)
        };

        /// <summary>Rounds half away from zero in decimal arithmetic, as SQL Server's ROUND and DECIMAL(p,s) do (a double
        /// counts by its 15 significant digits: 414.22499999999997 is 414.225).</summary>
        public static decimal Redondear(object v, int lugares) => Math.Round(ToDecimal(v), lugares, MidpointRounding.AwayFromZero);

        /// <summary>Whether a value is a DATETIME as SQLite keeps it (see GETDATE).</summary>
        public static bool EsFecha(object v) => v is string s && DateTime.TryParseExact(s, FormatoFecha, Inv, DateTimeStyles.None, out _);

        public static DateTime ToDateTime(object v) => v switch
        {
            DateTime d => d,
            string s => DateTime.Parse(s, Inv),
            _ => new DateTime(1900, 1, 1).AddDays(ToDouble(v))
        };

        public static string ToText(object v) => v switch
        {
            string s => s,
            double d => d.ToString("R", Inv),
            decimal m => m.ToString(Inv),
            bool b => b ? "1" : "0",
            DateTime d => d.ToString(FormatoFecha, Inv),
            byte[] b => Encoding.Latin1.GetString(b),
            _ => Convert.ToString(v, Inv)
        };

        /// <summary>The value as SQLite stores it: long, double, string, byte[] or DBNull.</summary>
        public static object ParaSqlite(object v) => v switch
        {
            null => DBNull.Value,
            DBNull => DBNull.Value,
            bool b => b ? 1L : 0L,
            int i => (long)i,
            short s => (long)s,
            byte b => (long)b,
            decimal m => (double)m,
            float f => (double)f,
            DateTime d => d.ToString(FormatoFecha, Inv),
            Guid g => g.ToString(),
            _ => v
        };

        /// <summary>Converts a value to a declared T-SQL type, as an assignment does.</summary>
        public static object Convertir(object v, string tipo)
        {
            if (v == null || v is DBNull) return null;
            string t = (tipo ?? "").ToUpperInvariant();
            try
            {
                if (t.StartsWith("BIT")) return ToLong(v) != 0 ? 1L : 0L;
                if (t.Contains("INT")) return ToLong(v);
                // DECIMAL, NUMERIC and MONEY values are rounded to their scale and then kept as
                // double here. Digits beyond about 15 significant figures are lost, unlike SQL
                // Server's exact decimal storage.
                if (t.StartsWith("DECIMAL") || t.StartsWith("NUMERIC") || t.Contains("MONEY"))
                    return (double)Redondear(v, t.Contains("MONEY") ? 4 : int.Parse("0" + Regex.Match(t, @",(\d+)\)").Groups[1].Value));
                if (t.StartsWith("FLOAT") || t.StartsWith("REAL")) return ToDouble(v);
                // Every type whose name contains DATE, DATE itself included, keeps the time of day
                // here. SQL Server's DATE drops it.
                if (t.Contains("DATE")) return ToDateTime(v).ToString(FormatoFecha, Inv);
                if (t.Contains("CHAR") || t.Contains("TEXT"))
                {
                    string s = ToText(v);
                    // A CHAR or VARCHAR declared without a length is never cut here. SQL Server
                    // gives a declared variable of that type a length of 1.
                    var m = Regex.Match(t, @"\((\d+)\)");
                    return m.Success && s.Length > int.Parse(m.Groups[1].Value) ? s.Substring(0, int.Parse(m.Groups[1].Value)) : s;
                }
            }
            catch (FormatException)
            {
                throw new TSqlException($"Error converting '{ToText(v)}' to data type {tipo}.", 245);
            }
            return ParaSqlite(v);
        }
    }

    public enum Clase { Palabra, Variable, Cadena, Numero, Signo }

    public class Token
    {
        public Clase Clase;
        public string Texto;
        public string Mayus;
        public override string ToString() => Texto;
        public bool Es(string palabra) => Clase == Clase.Palabra && Mayus == palabra;
        public bool EsSigno(string s) => Clase == Clase.Signo && Texto == s;
    }

    public static class Lexico
    {
        public static List<Token> Separar(string sql)
        {
            var lista = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i < sql.Length && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*') { int f = sql.IndexOf("*/", i + 2); i = f < 0 ? sql.Length : f + 2; continue; }
                int ini = i;
                Clase clase;
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    i++;
                    while (i < sql.Length && (sql[i] != '\'' || (i + 1 < sql.Length && sql[i + 1] == '\''))) i += sql[i] == '\'' ? 2 : 1;
                    i++;
                    clase = Clase.Cadena;
                }
                else if (c == '[') { i = sql.IndexOf(']', i) + 1; clase = Clase.Palabra; }
                else if (c == '"') { i = sql.IndexOf('"', i + 1) + 1; clase = Clase.Palabra; }
                else if (c == '@') { i++; while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@')) i++; clase = Clase.Variable; }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < sql.Length && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    { i += 2; while (i < sql.Length && char.IsDigit(sql[i])) i++; }
                    clase = Clase.Numero;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    clase = Clase.Palabra;
                }
                else
                {
                    i++;
                    if (i < sql.Length && "<>!=|".IndexOf(c) >= 0 && "=>|<".IndexOf(sql[i]) >= 0 && !(c == '=' )) i++;
                    clase = Clase.Signo;
                }
                string texto = sql.Substring(ini, i - ini);
                string mayus = texto.ToUpperInvariant();
                if (clase == Clase.Palabra && (texto[0] == '[' || texto[0] == '"')) mayus = mayus.Substring(1, mayus.Length - 2);
                lista.Add(new Token { Clase = clase, Texto = texto, Mayus = mayus });
            }
            return lista;
        }
    }

    #region Sentencias

    public abstract class Sentencia { }
    public class Bloque : Sentencia { public List<Sentencia> Lista = new List<Sentencia>(); }
    public class Si : Sentencia { public List<Token> Condicion; public Sentencia Entonces, SiNo; }
    public class Mientras : Sentencia { public List<Token> Condicion; public Sentencia Cuerpo; }
    public class Declarar : Sentencia { public List<(string Nombre, string Tipo, List<Token> Valor)> Variables = new List<(string, string, List<Token>)>(); }
    public class Asignar : Sentencia { public string Variable; public List<Token> Valor; }
    public class Retornar : Sentencia { public List<Token> Valor; }
    public class Ninguna : Sentencia { }
    public class Simple : Sentencia { public List<Token> Tokens; }
    public class CrearEsquema : Sentencia { public string Nombre; }
    public class CrearProcedimiento : Sentencia { public Procedimiento Proc; }
    public class Levantar : Sentencia { public List<Token> Mensaje, Severidad; }
    public class Ejecutar : Sentencia { public string Proc; public List<(string Nombre, List<Token> Valor, bool Salida)> Argumentos = new List<(string, List<Token>, bool)>(); }

    public class Parametro
    {
        public string Nombre, Tipo;
        public List<Token> Defecto;
        public bool Salida;
    }

    public class Procedimiento
    {
        public string Nombre;
        public List<Parametro> Parametros = new List<Parametro>();
        public List<Sentencia> Cuerpo;
    }

    #endregion

    public class Analizador
    {
        static readonly HashSet<string> Inicios = new HashSet<string> {
            "BEGIN", "SELECT", "INSERT", "UPDATE", "DELETE", "SET", "RETURN", "DECLARE", "IF", "WHILE",
            "EXEC", "EXECUTE", "RAISERROR", "PRINT", "WITH" };

        readonly List<Token> t;
        int p;

        public Analizador(List<Token> tokens) { t = tokens; }

        Token Actual => p < t.Count ? t[p] : null;
        bool Es(string palabra, int desp = 0) => p + desp < t.Count && t[p + desp].Es(palabra);
        bool EsSigno(string s) => p < t.Count && t[p].EsSigno(s);

        public static string NombreObjeto(string nombre) =>
            string.Join(".", Lexico.Separar(nombre).Where(x => x.Clase == Clase.Palabra).Select(x => x.Mayus)).ToLowerInvariant();

        public List<Sentencia> Todas()
        {
            var lista = new List<Sentencia>();
            while (Actual != null)
            {
                if (EsSigno(";")) { p++; continue; }
                lista.Add(Una());
            }
            return lista;
        }

        Sentencia Una()
        {
            Token tok = Actual;
            if (tok.Es("BEGIN"))
            {
                // BEGIN TRAN does nothing here, while SQL Server opens a transaction and raises
                // @@TRANCOUNT.
                if (Es("TRAN", 1) || Es("TRANSACTION", 1)) { Resto(); return new Ninguna(); }
                p++;
                var b = new Bloque();
                while (Actual != null && !Es("END"))
                {
                    if (EsSigno(";")) { p++; continue; }
                    b.Lista.Add(Una());
                }
                p++;
                return b;
            }
            if (tok.Es("IF") || tok.Es("WHILE"))
            {
                p++;
                var cond = Condicion();
                var cuerpo = Una();
                if (tok.Es("WHILE")) return new Mientras { Condicion = cond, Cuerpo = cuerpo };
                int q = p;
                while (EsSigno(";")) p++;
                Sentencia siNo = null;
                if (Es("ELSE")) { p++; siNo = Una(); } else p = q;
                return new Si { Condicion = cond, Entonces = cuerpo, SiNo = siNo };
            }
            if (tok.Es("DECLARE"))
            {
                p++;
                var d = new Declarar();
                foreach (var parte in Partes(Resto()))
                {
                    int igual = parte.FindIndex(x => x.EsSigno("="));
                    var tipo = parte.Skip(1).Take((igual < 0 ? parte.Count : igual) - 1).Where(x => !x.Es("AS"));
                    d.Variables.Add((parte[0].Texto, string.Concat(tipo.Select(x => x.Texto)), igual < 0 ? null : parte.Skip(igual + 1).ToList()));
                }
                return d;
            }
            if (tok.Es("SET"))
            {
                p++;
                if (Actual.Clase == Clase.Variable && !Actual.Texto.StartsWith("@@"))
                {
                    string v = Actual.Texto;
                    p++;
                    var resto = Resto();
                    return new Asignar { Variable = v, Valor = resto.Skip(1).ToList() };
                }
                // SET options such as NOCOUNT are dropped here without effect. SQL Server applies
                // them; for example, NOCOUNT ON stops the row counts that are still sent here.
                Resto();
                return new Ninguna();
            }
            if (tok.Es("RETURN")) { p++; return new Retornar { Valor = Resto() }; }
            // PRINT is discarded here, while SQL Server sends its text to the client as an
            // informational message.
            if (tok.Es("PRINT")) { Resto(); return new Ninguna(); }
            if (tok.Es("RAISERROR"))
            {
                p++;
                // Only the message and severity are kept; the state and any substitution arguments
                // are dropped. Placeholders such as %s therefore stay in the text, unlike on SQL
                // Server.
                var partes = Partes(Resto().Skip(1).SkipLast(1).ToList());
                return new Levantar { Mensaje = partes[0], Severidad = partes.Count > 1 ? partes[1] : null };
            }
            if (tok.Es("EXEC") || tok.Es("EXECUTE"))
            {
                p++;
                var resto = Resto();
                int fin = 0;
                while (fin < resto.Count && (resto[fin].Clase == Clase.Palabra || resto[fin].EsSigno("."))) fin++;
                var e = new Ejecutar { Proc = NombreObjeto(string.Concat(resto.Take(fin).Select(x => x.Texto))) };
                foreach (var parte in Partes(resto.Skip(fin).ToList()))
                {
                    bool salida = parte.Count > 1 && (parte[parte.Count - 1].Es("OUTPUT") || parte[parte.Count - 1].Es("OUT"));
                    var valor = salida ? parte.Take(parte.Count - 1).ToList() : parte;
                    if (valor.Count > 2 && valor[0].Clase == Clase.Variable && valor[1].EsSigno("="))
                        e.Argumentos.Add((valor[0].Texto, valor.Skip(2).ToList(), salida));
                    else
                        e.Argumentos.Add((null, valor, salida));
                }
                return e;
            }
            if (tok.Es("CREATE") && (Es("PROCEDURE", 1) || Es("PROC", 1))) { p += 2; return Procedimiento(); }
            if (tok.Es("CREATE") && Es("SCHEMA", 1)) { p += 2; var n = Resto(); return new CrearEsquema { Nombre = n[0].Mayus }; }
            return new Simple { Tokens = Resto() };
        }

        /// <summary>Tokens up to ';', or up to an END or ELSE that closes the enclosing block.</summary>
        List<Token> Resto()
        {
            var lista = new List<Token>();
            int nivel = 0, casos = 0;
            while (Actual != null)
            {
                Token tok = Actual;
                if (nivel == 0 && tok.EsSigno(";")) { p++; break; }
                if (nivel == 0 && casos == 0 && (tok.Es("END") || tok.Es("ELSE"))) break;
                if (tok.EsSigno("(")) nivel++;
                if (tok.EsSigno(")")) nivel--;
                if (tok.Es("CASE")) casos++;
                if (tok.Es("END")) casos--;
                lista.Add(tok);
                p++;
            }
            return lista;
        }

        /// <summary>Tokens of an IF or WHILE condition: up to the statement that it guards.</summary>
        List<Token> Condicion()
        {
            var lista = new List<Token>();
            int nivel = 0;
            while (Actual != null)
            {
                Token tok = Actual;
                if (nivel == 0 && tok.Clase == Clase.Palabra && Inicios.Contains(tok.Mayus) && tok.Texto[0] != '[') break;
                if (tok.EsSigno("(")) nivel++;
                if (tok.EsSigno(")")) nivel--;
                lista.Add(tok);
                p++;
            }
            return lista;
        }

        /// <summary>Splits a token list at the commas that are not inside parentheses.</summary>
        public static List<List<Token>> Partes(List<Token> tokens)
        {
            var partes = new List<List<Token>> { new List<Token>() };
            int nivel = 0;
            foreach (var tok in tokens)
            {
                if (tok.EsSigno("(")) nivel++;
                if (tok.EsSigno(")")) nivel--;
                if (nivel == 0 && tok.EsSigno(",")) { partes.Add(new List<Token>()); continue; }
                partes[partes.Count - 1].Add(tok);
            }
            if (partes[partes.Count - 1].Count == 0) partes.RemoveAt(partes.Count - 1);
            return partes;
        }

        Sentencia Procedimiento()
        {
            var proc = new Procedimiento();
            var nombre = new StringBuilder();
            while ((Actual.Clase == Clase.Palabra && !Es("AS")) || EsSigno(".")) { nombre.Append(Actual.Texto); p++; }
            proc.Nombre = NombreObjeto(nombre.ToString());
            var cabecera = new List<Token>();
            int nivel = 0;
            while (!(nivel == 0 && Es("AS")))
            {
                if (EsSigno("(")) nivel++;
                if (EsSigno(")")) nivel--;
                cabecera.Add(Actual);
                p++;
            }
            p++;
            if (cabecera.Count > 0 && cabecera[0].EsSigno("(")) cabecera = cabecera.Skip(1).SkipLast(1).ToList();
            foreach (var parte in Partes(cabecera))
            {
                var par = new Parametro { Nombre = parte[0].Texto };
                int i = 1;
                var tipo = new StringBuilder();
                while (i < parte.Count && !parte[i].EsSigno("=") && !parte[i].Es("OUTPUT") && !parte[i].Es("OUT") && !parte[i].Es("READONLY"))
                    tipo.Append(parte[i++].Texto);
                par.Tipo = tipo.ToString();
                if (i < parte.Count && parte[i].EsSigno("="))
                {
                    i++;
                    par.Defecto = new List<Token>();
                    while (i < parte.Count && !parte[i].Es("OUTPUT") && !parte[i].Es("OUT")) par.Defecto.Add(parte[i++]);
                }
                par.Salida = i < parte.Count && (parte[i].Es("OUTPUT") || parte[i].Es("OUT"));
                proc.Parametros.Add(par);
            }
            proc.Cuerpo = Todas();
            return new CrearProcedimiento { Proc = proc };
        }
    }

    public class Variable
    {
        public string Tipo;
        public object Valor;
    }

    public class Contexto
    {
        public readonly Dictionary<string, Variable> Variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        public long FilasAfectadas;
    }

    class Retorno : Exception
    {
        public readonly int Estado;
        public Retorno(int estado) { Estado = estado; }
    }

    /// <summary>The database: SQLite with one attached database per schema, and the procedures.</summary>
    public class Motor
    {
        readonly SqliteConnection db;
        readonly Dictionary<string, Procedimiento> procedimientos = new Dictionary<string, Procedimiento>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> decimales = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        int nivelTransaccion;

        public Motor()
        {
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            db.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            // Whole numbers come back unchanged here, so ROUND(1234, -2) gives 1234, while SQL
            // Server gives 1200.
            db.CreateFunction("ROUND", (object v, long n) => v is long || v is DBNull ? v : (double)Valores.Redondear(v, (int)n), true);
            db.CreateFunction("CONCAT", (object[] a) => string.Concat(a.Select(x => x is DBNull || x == null ? "" : Valores.ToText(x))), true);
            db.CreateFunction("YEAR", (object d) => d is DBNull ? (object)DBNull.Value : (long)Valores.ToDateTime(d).Year, true);
            db.CreateFunction("MONTH", (object d) => d is DBNull ? (object)DBNull.Value : (long)Valores.ToDateTime(d).Month, true);
            db.CreateFunction("DAY", (object d) => d is DBNull ? (object)DBNull.Value : (long)Valores.ToDateTime(d).Day, true);
        }

        #region Transacciones

        void Sql(string sql)
        {
            using var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();
        }

        public void Begin() { if (nivelTransaccion++ == 0) Sql("BEGIN"); }
        /// <summary>
        /// A commit with no open transaction is ignored here, while SQL Server answers with error
        /// 3902.
        /// </summary>
        public void Commit() { if (nivelTransaccion > 0 && --nivelTransaccion == 0) Sql("COMMIT"); }
        public void Rollback() { if (nivelTransaccion > 0) { nivelTransaccion = 0; Sql("ROLLBACK"); } }

        #endregion

        #region Entradas

        /// <summary>Runs a script: batches separated by GO lines.</summary>
        public void CargarScript(string texto, string nombre)
        {
            foreach (string lote in Regex.Split(texto, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (lote.Trim().Length == 0) continue;
                var salida = new Salida(new TdsWriter(), false);
                try { EjecutarLote(lote, salida); }
                catch (TSqlException ex) { throw new TSqlException($"{nombre}: {ex.Message}\n{lote}"); }
            }
        }

        public void EjecutarLote(string sql, Salida salida)
        {
            var sentencias = new Analizador(Lexico.Separar(sql)).Todas();
            var ctx = new Contexto();
            try
            {
                foreach (var s in sentencias) EjecutarUna(s, ctx, salida);
            }
            catch (Retorno) { }
        }

        /// <summary>sp_executesql: the statement, the declarations, then the values.</summary>
        public int EjecutarSql(List<ParametroRpc> parametros, Salida salida)
        {
            var ctx = new Contexto();
            foreach (var p in parametros.Skip(2)) ctx.Variables[p.Nombre] = new Variable { Valor = Valores.ParaSqlite(p.Valor) };
            try
            {
                foreach (var s in new Analizador(Lexico.Separar((string)parametros[0].Valor)).Todas()) EjecutarUna(s, ctx, salida);
            }
            catch (Retorno) { }
            foreach (var p in parametros.Skip(2)) p.Valor = ctx.Variables[p.Nombre].Valor;
            return 0;
        }

        public int EjecutarProcedimiento(string nombre, List<ParametroRpc> parametros, Salida salida)
        {
            var args = parametros.Select(p => (p.Nombre, (object)p.Valor)).ToList();
            var ctx = new Contexto();
            int estado = Llamar(Analizador.NombreObjeto(nombre), args, ctx, salida);
            foreach (var p in parametros)
                if ((p.Estado & 1) != 0 && ctx.Variables.TryGetValue(p.Nombre, out var v)) p.Valor = v.Valor;
            return estado;
        }

        /// <summary>Calls a procedure; the context ends up holding its parameters' final values.</summary>
        int Llamar(string nombre, List<(string Nombre, object Valor)> args, Contexto ctx, Salida salida)
        {
            if (!procedimientos.TryGetValue(nombre, out var proc))
                throw new TSqlException($"Could not find stored procedure '{nombre}'.", 2812);
            for (int i = 0; i < args.Count; i++)
            {
                string n = args[i].Nombre ?? (i < proc.Parametros.Count ? proc.Parametros[i].Nombre : null);
                // An argument beyond the last parameter fails here with error 8145 and an empty
                // name, while SQL Server reports error 8144 for too many arguments.
                if (n == null || !proc.Parametros.Any(x => x.Nombre.Equals(n, StringComparison.OrdinalIgnoreCase)))
                    throw new TSqlException($"{n} is not a parameter for procedure {proc.Nombre}.", 8145);
                args[i] = (n, args[i].Valor);
            }
            foreach (var par in proc.Parametros)
            {
                var arg = args.FirstOrDefault(a => a.Nombre.Equals(par.Nombre, StringComparison.OrdinalIgnoreCase));
                object valor;
                if (arg.Nombre != null) valor = arg.Valor;
                else if (par.Defecto != null) valor = Evaluar(par.Defecto, new Contexto());
                else throw new TSqlException($"Procedure or function '{proc.Nombre}' expects parameter '{par.Nombre}', which was not supplied.", 201);
                ctx.Variables[par.Nombre] = new Variable { Tipo = par.Tipo, Valor = Valores.Convertir(valor, par.Tipo) };
            }
            try
            {
                foreach (var s in proc.Cuerpo) EjecutarUna(s, ctx, salida);
            }
            catch (Retorno r) { return r.Estado; }
            return 0;
        }

        #endregion

        #region Ejecucion

        void EjecutarUna(Sentencia s, Contexto ctx, Salida salida)
        {
            switch (s)
            {
                case Bloque b:
                    foreach (var x in b.Lista) EjecutarUna(x, ctx, salida);
                    break;
                case Si si:
                    if (Condicion(si.Condicion, ctx)) EjecutarUna(si.Entonces, ctx, salida);
                    else if (si.SiNo != null) EjecutarUna(si.SiNo, ctx, salida);
                    break;
                case Mientras m:
                    while (Condicion(m.Condicion, ctx)) EjecutarUna(m.Cuerpo, ctx, salida);
                    break;
                case Declarar d:
                    foreach (var v in d.Variables)
                        ctx.Variables[v.Nombre] = new Variable { Tipo = v.Tipo, Valor = v.Valor == null ? null : Valores.Convertir(Evaluar(v.Valor, ctx), v.Tipo) };
                    break;
                case Asignar a:
                    var variable = Buscar(a.Variable, ctx);
                    variable.Valor = Valores.Convertir(Evaluar(a.Valor, ctx), variable.Tipo);
                    break;
                case Retornar r:
                    throw new Retorno(r.Valor.Count == 0 ? 0 : (int)Valores.ToLong(Evaluar(r.Valor, ctx)));
                case Levantar l:
                    byte severidad = l.Severidad == null ? (byte)16 : (byte)Valores.ToLong(Evaluar(l.Severidad, ctx));
                    // Every RAISERROR ends the batch with an error here, even at severity 10 or
                    // below. SQL Server only sends such a severity as an informational message.
                    throw new TSqlException(Valores.ToText(Evaluar(l.Mensaje, ctx)), 50000, severidad);
                case Ejecutar e:
                    var args = e.Argumentos.Select(x => (x.Nombre, Evaluar(x.Valor, ctx))).ToList();
                    var interno = new Contexto();
                    Llamar(e.Proc, args, interno, salida);
                    foreach (var x in e.Argumentos.Where(x => x.Salida))
                    {
                        var destino = Buscar(x.Valor[0].Texto, ctx);
                        destino.Valor = Valores.Convertir(interno.Variables[x.Nombre ?? x.Valor[0].Texto].Valor, destino.Tipo);
                    }
                    break;
                case CrearEsquema c:
                    Sql($"ATTACH DATABASE ':memory:' AS [{c.Nombre}]");
                    break;
                case CrearProcedimiento c:
                    // A second CREATE PROCEDURE with the same name silently replaces the first
                    // here, while SQL Server fails because the object already exists.
                    procedimientos[c.Proc.Nombre] = c.Proc;
                    break;
                case Simple x:
                    if (x.Tokens.Count > 0) EjecutarSimple(x.Tokens, ctx, salida);
                    break;
            }
        }

        static Variable Buscar(string nombre, Contexto ctx)
        {
            if (!ctx.Variables.TryGetValue(nombre, out var v))
                throw new TSqlException($"Must declare the scalar variable \"{nombre}\".", 137);
            return v;
        }

        bool Condicion(List<Token> cond, Contexto ctx)
        {
            var tokens = new List<Token>();
            tokens.AddRange(Lexico.Separar("CASE WHEN"));
            tokens.AddRange(cond);
            tokens.AddRange(Lexico.Separar("THEN 1 ELSE 0 END"));
            return Valores.ToLong(Evaluar(tokens, ctx)) == 1;
        }

        object Evaluar(List<Token> expr, Contexto ctx)
        {
            var tokens = Lexico.Separar("SELECT");
            tokens.AddRange(expr);
            using var cmd = Comando(tokens, ctx);
            object v = cmd.ExecuteScalar();
            return v is DBNull ? null : v;
        }

        void EjecutarSimple(List<Token> tokens, Contexto ctx, Salida salida)
        {
            string primera = tokens[0].Mayus;
            if (primera == "SELECT" || (primera == "WITH" && !tokens.Any(x => x.Es("INSERT"))))
            {
                var asignadas = QuitarAsignaciones(tokens, out var consulta);
                using var cmd = Comando(consulta, ctx);
                using var lector = Ejecutar(cmd);
                if (asignadas != null)
                {
                    long n = 0;
                    while (lector.Read())
                    {
                        n++;
                        for (int i = 0; i < asignadas.Count; i++)
                        {
                            var v = Buscar(asignadas[i], ctx);
                            v.Valor = Valores.Convertir(lector.IsDBNull(i) ? null : lector.GetValue(i), v.Tipo);
                        }
                    }
                    ctx.FilasAfectadas = n;
                    return;
                }
                LeerResultado(lector, salida, ctx, consulta);
                return;
            }
            if (primera == "CREATE" && tokens.Count > 1 && tokens[1].Es("TABLE")) tokens = TraducirTabla(tokens);
            using (var cmd = Comando(tokens, ctx))
            {
                int filas;
                try { filas = cmd.ExecuteNonQuery(); }
                catch (SqliteException ex) { throw new TSqlException(ex.Message); }
                int curCmd = primera switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
                if (curCmd != 0)
                {
                    ctx.FilasAfectadas = filas;
                    salida.Conteo(curCmd, filas);
                }
            }
        }

        static SqliteDataReader Ejecutar(SqliteCommand cmd)
        {
            try { return cmd.ExecuteReader(); }
            catch (SqliteException ex) { throw new TSqlException(ex.Message); }
        }

        /// <summary>SELECT @a = x, @b = y FROM ... becomes SELECT x, y FROM ...; returns the variables.</summary>
        static List<string> QuitarAsignaciones(List<Token> tokens, out List<Token> consulta)
        {
            consulta = tokens;
            if (tokens[0].Mayus != "SELECT") return null;
            int i = 1;
            if (i < tokens.Count && tokens[i].Es("DISTINCT")) i++;
            if (!(i + 1 < tokens.Count && tokens[i].Clase == Clase.Variable && tokens[i + 1].EsSigno("="))) return null;
            var variables = new List<string>();
            consulta = tokens.Take(i).ToList();
            int nivel = 0;
            bool inicioElemento = true;
            for (; i < tokens.Count; i++)
            {
                var tok = tokens[i];
                if (nivel == 0 && tok.Es("FROM")) { consulta.AddRange(tokens.Skip(i)); break; }
                if (inicioElemento && tok.Clase == Clase.Variable && i + 1 < tokens.Count && tokens[i + 1].EsSigno("="))
                {
                    variables.Add(tok.Texto);
                    i++;
                    inicioElemento = false;
                    continue;
                }
                inicioElemento = false;
                if (tok.EsSigno("(")) nivel++;
                if (tok.EsSigno(")")) nivel--;
                if (nivel == 0 && tok.EsSigno(",")) inicioElemento = true;
                consulta.Add(tok);
            }
            return variables;
        }

        /// <summary>IDENTITY columns become SQLite's AUTOINCREMENT keys; text columns compare without case; (MAX) sizes go;
        /// DECIMAL columns keep REAL values, rounded to their scale by triggers after INSERT and UPDATE.</summary>
        List<Token> TraducirTabla(List<Token> tokens)
        {
            string sql = string.Join(" ", tokens.Select(x => x.Texto));
            // The identity seed and increment are dropped, so keys start at 1 and step by 1 here.
            // IDENTITY(100, 5) on SQL Server starts at 100 and steps by 5.
            sql = Regex.Replace(sql, @"\b(INT|BIGINT)\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            // NOCASE folds only ASCII letters, so 'É' and 'é' still differ here, unlike a
            // case-insensitive SQL Server collation.
            sql = Regex.Replace(sql, @"\b((?:N?VAR)?N?CHAR)\s*\(\s*(\d+|MAX)\s*\)", "$1($2) COLLATE NOCASE", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", "", RegexOptions.IgnoreCase);
            var columnas = Regex.Matches(sql, @"[(,]\s*(\S+)\s+(?:DECIMAL|NUMERIC)\s*\(\s*\d+\s*,\s*(\d+)\s*\)", RegexOptions.IgnoreCase).ToList();
            decimales.UnionWith(columnas.Select(m => m.Groups[1].Value));
            sql = Regex.Replace(sql, @"\b(DECIMAL|NUMERIC)\b", "REAL $1", RegexOptions.IgnoreCase);
            int i = tokens.FindIndex(x => x.EsSigno("("));
            string tabla = tokens[i - 1].Texto, esquema = i > 3 ? tokens[2].Texto + "." : "";
            foreach (string accion in columnas.Count == 0 ? new string[0] : new[] { "INSERT", "UPDATE" })
                sql += $"; CREATE TRIGGER {esquema}[{tokens[i - 1].Mayus}_{accion}] AFTER {accion} ON {tabla} BEGIN UPDATE {tabla} SET "
                    + string.Join(", ", columnas.Select(m => $"{m.Groups[1]} = ROUND({m.Groups[1]}, {m.Groups[2]})")) + " WHERE rowid = NEW.rowid; END";
            return Lexico.Separar(sql);
        }

        /// <summary>Builds the SQLite command: T-SQL spellings translated, variables bound as parameters.</summary>
        SqliteCommand Comando(List<Token> tokens, Contexto ctx)
        {
            var cmd = db.CreateCommand();
            var sb = new StringBuilder();
            string limite = null;
            for (int i = 0; i < tokens.Count; i++)
            {
                var tok = tokens[i];
                bool llamada = i + 1 < tokens.Count && tokens[i + 1].EsSigno("(");
                string texto = tok.Texto;
                switch (tok.Clase)
                {
                    case Clase.Variable:
                        // @@ERROR is always 0 here, while SQL Server gives the number of the last
                        // statement's error.
                        if (tok.Mayus == "@@ROWCOUNT") texto = ctx.FilasAfectadas.ToString();
                        else if (tok.Mayus == "@@IDENTITY") texto = "last_insert_rowid()";
                        else if (tok.Mayus == "@@TRANCOUNT") texto = nivelTransaccion.ToString();
                        else if (tok.Mayus == "@@ERROR") texto = "0";
                        else if (!cmd.Parameters.Contains(texto))
                            cmd.Parameters.AddWithValue(texto, Valores.ParaSqlite(Buscar(texto, ctx).Valor));
                        break;
                    case Clase.Cadena:
                        if (texto[0] != '\'') texto = texto.Substring(1);
                        break;
                    case Clase.Palabra:
                        if (tok.Mayus == "ISNULL" && llamada) texto = "IFNULL";
                        else if (tok.Mayus == "LEN" && llamada) texto = "LENGTH";
                        else if (tok.Mayus == "SCOPE_IDENTITY" && llamada) { texto = "last_insert_rowid()"; i += 2; }
                        else if (tok.Mayus == "TOP" && i > 0 && (tokens[i - 1].Es("SELECT") || tokens[i - 1].Es("DISTINCT")))
                        {
                            bool parentesis = tokens[i + 1].EsSigno("(");
                            limite = tokens[i + (parentesis ? 2 : 1)].Texto;
                            i += parentesis ? 3 : 1;
                            texto = "";
                        }
                        break;
                }
                sb.Append(texto).Append(' ');
            }
            if (limite != null) sb.Append("LIMIT ").Append(limite);
            cmd.CommandText = sb.ToString();
            return cmd;
        }

        /// <summary>Reads a whole result set and hands it on with the column types the client expects.</summary>
        void LeerResultado(SqliteDataReader lector, Salida salida, Contexto ctx, List<Token> consulta)
        {
            int n = lector.FieldCount;
            var filas = new List<object[]>();
            var declarados = new string[n];
            while (lector.Read())
            {
                var fila = new object[n];
                for (int i = 0; i < n; i++) fila[i] = lector.IsDBNull(i) ? null : lector.GetValue(i);
                if (filas.Count == 0) for (int i = 0; i < n; i++) declarados[i] = lector.GetDataTypeName(i).ToUpperInvariant();
                filas.Add(fila);
            }
            var columnas = new List<Columna>();
            for (int i = 0; i < n; i++)
            {
                var valores = filas.Select(f => f[i]).Where(v => v != null).ToList();
                var tipo = TipoColumna(declarados[i], valores);
                columnas.Add(new Columna { Nombre = lector.GetName(i), Tipo = tipo.Id == TdsType.INTN && EsDecimal(lector.GetName(i), consulta) ? TipoDecimal(valores) : tipo });
            }
            ctx.FilasAfectadas = filas.Count;
            salida.Resultado(columnas, filas);
        }

        /// <summary>Whether the item "... AS nombre" of a query is DECIMAL on SQL Server though SQLite gave whole numbers, as
        /// SUM(CASE ... THEN Monto ELSE 0 END) or ISNULL(Monto, 0) are: it takes a DECIMAL column outside its WHEN conditions,
        /// and counts and converts nothing.</summary>
        bool EsDecimal(string nombre, List<Token> tokens)
        {
            int fin = 1, inicio, nivel = 0;
            while (fin < tokens.Count && !(tokens[fin - 1].Es("AS") && tokens[fin].Mayus == nombre.ToUpperInvariant())) fin++;
            if (fin >= tokens.Count) return false;
            for (inicio = fin - 1; inicio > 0 && (nivel > 0 || !(tokens[inicio - 1].EsSigno(",") || tokens[inicio - 1].Es("SELECT")));)
                nivel += tokens[--inicio].EsSigno(")") ? 1 : tokens[inicio].EsSigno("(") ? -1 : 0;
            var item = tokens.GetRange(inicio, fin - 1 - inicio);
            bool condicion = false;
            return !item.Any(x => x.Es("COUNT") || x.Es("CAST"))
                && item.Any(x => !(condicion = x.Es("WHEN") || (condicion && !x.Es("THEN"))) && decimales.Contains(x.Mayus));
        }

        static TdsType TipoColumna(string declarado, List<object> valores)
        {
            if (declarado == null || declarado == "INTEGER" || declarado == "REAL" || declarado == "TEXT" || declarado == "BLOB")
            {
                if (valores.Count == 0) return declarado == "INTEGER" ? TdsType.Int(4) : declarado == "REAL" ? TdsType.Float() : TdsType.NVarChar(false);
                if (valores.All(v => v is long)) return valores.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? TdsType.Int(4) : TdsType.Int(8);
                if (valores.All(v => v is long || v is double)) return TipoDecimal(valores);
                if (valores.All(v => v is byte[])) return TdsType.VarBinary(valores.Any(v => ((byte[])v).Length > 8000));
                if (valores.All(Valores.EsFecha)) return TdsType.DateTime();
                return TdsType.NVarChar(valores.Any(v => Valores.ToText(v).Length > 4000));
            }
            if (declarado.Contains("BIGINT")) return TdsType.Int(8);
            if (declarado.Contains("SMALLINT")) return TdsType.Int(2);
            if (declarado.Contains("TINYINT")) return TdsType.Int(1);
            if (declarado.Contains("INT")) return TdsType.Int(4);
            if (declarado == "BIT") return TdsType.Bit();
            if (declarado.Contains("DEC") || declarado.Contains("NUMERIC") || declarado.Contains("MONEY")) return TipoDecimal(valores);
            if (declarado.Contains("FLOAT") || declarado.Contains("REAL") || declarado.Contains("DOUBLE")) return TdsType.Float();
            if (declarado.Contains("DATE")) return TdsType.DateTime();
            if (declarado.Contains("BINARY") || declarado.Contains("IMAGE") || declarado.Contains("BLOB"))
                return TdsType.VarBinary(valores.Any(v => v is byte[] b && b.Length > 8000));
            return TdsType.NVarChar(valores.Any(v => Valores.ToText(v).Length > 4000));
        }

        /// <summary>DECIMAL values go out with the largest scale among them (at least 2, at most 10).</summary>
        static TdsType TipoDecimal(List<object> valores)
        {
            // The scale sent comes from the values read, not from the declared column. A
            // DECIMAL(18,4) column holding 1.5 goes out with scale 2 here, while SQL Server sends
            // scale 4.
            int escala = valores.Select(v => (decimal.GetBits(Valores.ToDecimal(v))[3] >> 16) & 0xFF).DefaultIfEmpty(2).Max();
            return TdsType.Decimal((byte)Math.Min(Math.Max(escala, 2), 10));
        }

        #endregion
    }
}

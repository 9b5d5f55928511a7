/*
 * Supplies lookup lists shared across screens. Some are built in memory on each call, so every
 * caller gets its own new list; the rest, plus the system date-time and Marcaciones records, come
 * straight from the data layer.
 */
using System.Collections.Generic;
using System.Data;
using Lanmefen.Entities;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.General;

namespace Lanmefen.Business
{
    public class Comun
    {

        /// <summary>
        /// Codigo 0 holds a "[Seleccionar]" placeholder ahead of the real codes 1 to 3, so a caller
        /// testing for a real choice should check for a Codigo above 0.
        /// </summary>
        public static List<Item> Tipo_Percibo() 
        {
            return new List<Item> {
               new Item() { Codigo = 0, Nombre = "[Seleccionar]" },
               new Item() { Codigo = 1, Nombre = "INGRESO" },
               new Item() { Codigo = 2, Nombre = "DESCUENTO" },
               new Item() { Codigo = 3, Nombre = "TRIBUTO" },
            };
        }

        public static List<Item> Tipo_Control()
        {
            return new List<Item> {
               new Item() { Codigo = 0, Nombre = "[Seleccionar]" },
               new Item() { Codigo = 1, Nombre = "EQUIPO BIOMÉTRICO" },
               new Item() { Codigo = 2, Nombre = "AUTOMÁTICO" },
               new Item() { Codigo = 3, Nombre = "MANUAL" }
            };
        } 

        public static List<Item> Tipo_Calculo()
        {
            return new List<Item> {
               new Item() { Codigo = 0, Nombre = "[Seleccionar]" },
               new Item() { Codigo = 1, Nombre = "Cálculo por sede" },
               new Item() { Codigo = 2, Nombre = "Cálcular todas las sedes" },
               new Item() { Codigo = 3, Nombre = "Cálculo por trabajador" }
            };
        }

        /// <summary>
        /// Same as Tipo_Calculo without code 3, "Cálculo por trabajador", so codes 1 and 2 keep the
        /// same meaning in both lists.
        /// </summary>
        public static List<Item> Tipo_Calculo_2()
        {
            return new List<Item>{
                new Item() { Codigo = 0, Nombre = "[Seleccionar]" },
                new Item() { Codigo = 1, Nombre = "Cálculo por sede" },
                new Item() { Codigo = 2, Nombre = "Cálcular todas las sedes" }
            };
        }

        /// <summary>
        /// No placeholder here: Codigo is the month number itself, 1 for Enero through 12 for
        /// Diciembre, so it can be used directly as a month value.
        /// </summary>
        public static List<Item> Consultar_Meses()
        {
            return new List<Item> {
               new Item() { Codigo = 1, Nombre = "Enero" },
               new Item() { Codigo = 2, Nombre = "Febrero" },
               new Item() { Codigo = 3, Nombre = "Marzo" },
               new Item() { Codigo = 4, Nombre = "Abril" },
               new Item() { Codigo = 5, Nombre = "Mayo" },
               new Item() { Codigo = 6, Nombre = "Junio" },
               new Item() { Codigo = 7, Nombre = "Julio" },
               new Item() { Codigo = 8, Nombre = "Agosto" },
               new Item() { Codigo = 9, Nombre = "Septiembre" },
               new Item() { Codigo = 10, Nombre = "Octubre" },
               new Item() { Codigo = 11, Nombre = "Noviembre" },
               new Item() { Codigo = 12, Nombre = "Diciembre" }
            };
        }

        /// <summary>
        /// Unlike the lists above, this and the following methods query the data layer on every
        /// call; nothing is cached in this class.
        /// </summary>
        public static List<Item> Consultar_Anio_Cortos()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Anios();
        }


        public static List<Item> Consultar_Regimen_Laboral(int iTipoEmpresa)
        {
            return DataAccessHelper.GetDataAccess().Consultar_RegimenLaboral(iTipoEmpresa);
        }

        public static List<Item> Consultar_Moneda()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Moneda();
        }

        public static List<Item> Consultar_Fin_Periodo()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Motivo_Fin_Periodo();
        }

        public static List<Item> Consultar_Reg_Aseguramiento()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Reg_Aseguramiento();
        }

        public static List<Item> Consultar_SituacionEspecial()
        {
            return DataAccessHelper.GetDataAccess().Consultar_SituacionEspecial();
        }

        /// <summary>
        /// The table name is passed through unchanged.
        /// </summary>
        public static List<Item> Verificar_Tabla(string s_name)
        {
            return DataAccessHelper.GetDataAccess().Verificar_Tabla(s_name);
        }

        /// <summary>
        /// Returns a DataTable rather than a list, in the shape the data layer gives it.
        /// </summary>
        public static DataTable Consultar_Fecha_Hora()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Fecha_Hora_Sistema();
        }

        public static List<Item> Consultar_Tipo_Adelantos()
        {
            return DataAccessHelper.GetDataAccess().Consultar_TipoAdelanto();
        }

        /// <summary>
        /// Takes month then year, but the data call wants year then month, so the order is swapped:
        /// Consultar_Marcaciones(3, anio) queries with (anio, 3).
        /// </summary>
        public static List<Marcaciones> Consultar_Marcaciones(int iMes, int iAnio)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Marcaciones(iAnio, iMes);
        }

    }
}

/*
 * Checks the date conversions of the data layer. This class is not in the BaseDatos collection, so
 * xUnit may run it alongside database tests. Input that is too short or empty gives a fixed
 * fallback value instead of an exception.
 */
using Lanmefen.Data.DataAccessLayer;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Date rules of the data layer: the dates travel to the procedures as yyyymmdd and come back
    /// as dd/mm/yyyy.
    /// </summary>
    public class FechasTest
    {
        [Fact]
        public void Fecha_YYYYMMDD_ReordenaYDevuelveCeroSiEsCorta()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();
            // Day, month and year are reordered, so 25/12/2023 gives 20231225. Input that is too
            // short gives "0".
            Assert.Equal("20231225", oDatos.Fecha_YYYYMMDD("25/12/2023"));
            Assert.Equal("0", oDatos.Fecha_YYYYMMDD("25/12"));
        }

        [Fact]
        public void ReverseFecha_CompletaElDiaDeUnDigito()
        {
            // The one-digit day in 5/12/2023 is padded to 05, and empty input gives eight zeros.
            Assert.Equal("20231205", DataAccess.ReverseFecha("5/12/2023"));
            Assert.Equal("00000000", DataAccess.ReverseFecha(""));
        }

        [Fact]
        public void RevokeReverse_DevuelveVacioSiEsCortaOVacia()
        {
            // Eight digits are split back into dd/mm/yyyy, and fewer digits give an empty string.
            Assert.Equal("05/12/2023", DataAccess.RevokeReverse("20231205"));
            Assert.Equal("", DataAccess.RevokeReverse("202312"));
            Assert.Equal("", DataAccess.RevokeReverse(""));
        }

        [Fact]
        public void Extensiones_ConviertenEnAmbosSentidos()
        {
            Assert.Equal("05/12/2023", "20231205".ConvertTo_DDMMYYYY());
            Assert.Equal("", "2023".ConvertTo_DDMMYYYY());
            Assert.Equal("20231205", "05/12/2023".ConvertTo_YYYYMMDD());
            // A null string gives "0", as Fecha_YYYYMMDD does for short input.
            Assert.Equal("0", ((string)null).ConvertTo_YYYYMMDD());
        }
    }
}

namespace Parser.Catalogo
{
    public enum TipoStrucDatos { AccionesUSAVersionMD = 52 }

    /// <summary>
    /// The exchanges, in the order DataParser.iBolsas lists them.
    /// </summary>
    public enum BolsaEnum { TORRIRIA, BIVA, INTEG }
}

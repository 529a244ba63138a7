/*
 * Minimal main-header version with no fields. It inherits a size of 0 and a no-op fillVariables,
 * and it reports a length value of 0.
 */
using Parser.DTO.interfaces;
using System;

namespace Parser.DTO.DatagramStructs
{
    public class StructHeaderVersion8 : StructHeader, IHeader
    {
        public override StructHeader getStructHeaderVersion()
        {
            return new StructHeaderVersion8();
        }

        public override UInt16 getLongitudDatosValue()
        {
            return default(UInt16);
        }

        public override StructHeader Clone()
        {
            return (StructHeaderVersion8)MemberwiseClone();
        }
    }
}

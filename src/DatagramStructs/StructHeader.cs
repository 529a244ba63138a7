/*
 * Abstract base for the versioned main headers. Each version reports its data-length value,
 * returns a fresh instance of its own type and clones itself. Size and parsing default to 0 and a
 * no-op unless a version overrides them.
 */
using Parser.DTO.interfaces;
using System;
using Parser.Utils;

namespace Parser.DTO.DatagramStructs
{
    public abstract class StructHeader : ICloneable, IHeader
    {

        public abstract StructHeader getStructHeaderVersion();

        public abstract UInt16 getLongitudDatosValue();

        public virtual int getHeaderTotalBytes()
        {
            return default(int);
        }
        public virtual void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            //Implementado en la version necesaria;
        }

        object ICloneable.Clone() => Clone();

        public abstract StructHeader Clone();
    }
}

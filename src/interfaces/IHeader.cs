/*
 * Declares how a header reports its size and fills itself from bytes.
 */
using System;

namespace Parser.DTO.interfaces
{
    public interface IHeader
    {
        int getHeaderTotalBytes();
        void fillVariables(byte[] rawData, Boolean isBufferLittleEndian);
    }
}

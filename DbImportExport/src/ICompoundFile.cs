/*
 * Contract for a compound file: footer access, reading and adding data blocks, open state, and
 * closing with or without writing.
 */
using CompoundFiles;
using Logger;
using Filter;

namespace DbImportExport {
    public interface ICompoundFile {
        CompoundFileFooter Footer { get; }
        CFDataBlock ReadDataBlock(int blockIndex);
        void AddDataBlock(CFDataBlock block, CFDataBlockInfo blockInfo);
        bool CloseFile();
        bool IsOpened { get; }
        bool WriteAndCloseFile();
    }
}

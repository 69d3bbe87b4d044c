namespace LANDETRO.ESM { }

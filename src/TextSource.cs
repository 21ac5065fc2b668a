// TextSource is 003's IByteStream and StreamOrigin its SeekOrigin2: one contract under two names, joined here for the whole build.
global using TextSource = DalraVel.IByteStream;
global using StreamOrigin = DalraVel.SeekOrigin2;

// PointerEventArgs is 003's PointEventArgs (X, Y): one class under two names, joined here for the whole build.
global using PointerEventArgs = DalraVel.PointEventArgs;

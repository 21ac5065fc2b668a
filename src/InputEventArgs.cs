// InputEventArgs is 003's VectorEventArgs (X, Y): one class under two names, joined here for the whole build.
global using InputEventArgs = DalraVel.VectorEventArgs;

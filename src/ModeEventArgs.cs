// ModeEventArgs (and the menu's PriceEditArgs) is 003's ScaleEventArgs (Value): one class under two names, joined here for the whole build.
global using ModeEventArgs = DalraVel.ScaleEventArgs;
global using PriceEditArgs = DalraVel.ScaleEventArgs;

// Size is 003's Dimensions (Width, Height, Clone): one class under two names, joined here for the whole build.
global using Size = DalraVel.Dimensions;

// Point is 003's Coordinates (X, Y, Clone): one class under two names, joined here for the whole build.
global using Point = DalraVel.Coordinates;

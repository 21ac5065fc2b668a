// EventCode is FlipMode (what a control sets; ChartOrderManager's, ConnectionTest's and ScreenBase's codes): one enum under two names, joined here for the whole build.
global using EventCode = DalraVel.FlipMode;

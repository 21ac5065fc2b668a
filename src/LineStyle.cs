// LineStyle is Orientation2 (the axis a carousel slides along): a scene's axis is compared with LineStyle.Horizontal and
// set as the carousel's Axis, one enum under two names, joined here for the whole build.
global using LineStyle = DalraVel.Orientation2;

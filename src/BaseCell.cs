// BaseCell (a panel's cell), ItemLevel (a tile's level) and BadgeKind (a tile's badge) are HybridViewBase, HandleKind and
// HandleStyle under other names, joined here for the whole build.
global using BaseCell = DalraVel.HybridViewBase;
global using ItemLevel = DalraVel.HandleKind;
global using BadgeKind = DalraVel.HandleStyle;

// ItemInfo is SourceItem (a link is a source as the remote panel shows it): one class under two names, joined here for the whole build.
global using ItemInfo = DalraVel.SourceItem;

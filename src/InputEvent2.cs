// InputEvent2 is ChangedEventArgs (its two codes and a value; ScreenBase's input: its Mode and chbn): one class under two names, joined here for the whole build.
global using InputEvent2 = DalraVel.ChangedEventArgs;

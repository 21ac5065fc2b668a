// AppSettings is 001's ContentLoaders (the app's static settings hub): one class under two names.
global using AppSettings = DalraVel.ContentLoaders;

// ErrorLog is 001's ConsoleLogger (the app's log): one class under two names.
global using ErrorLog = DalraVel.ConsoleLogger;

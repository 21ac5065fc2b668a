// EventBinder is 001's EventLog (subscriptions counted by name): one class under two names.
global using EventBinder = DalraVel.EventLog;

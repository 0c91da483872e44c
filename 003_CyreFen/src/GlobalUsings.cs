// LogHelper and Program of the console (namespace SydaBex) are used by the connectors unqualified.
global using SydaBex;

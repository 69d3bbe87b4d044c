// Namespaces named only in `using` lines (DialogQueryBuilder.cs); nothing is used from them.
namespace plaudit { }
namespace plaudit.Plaudit { }

// Stand-in for the real meal server: starts it with its store seeded from seed.json.
using System;
using System.IO;

MealServer.Server.build(args, MealServer.Store.load(Path.Combine(AppContext.BaseDirectory, "seed.json"))).Run();

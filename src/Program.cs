/*
 * Loads the save file named by the single command-line argument, then uses reflection to read
 * every public and non-public instance property and field of the save object, looking for arrays
 * of PKM or jagged arrays of PKM arrays. The matching entries are reduced to species name,
 * nickname, current level and met location, and written as indented JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Text.Json;
using PKHeX.Core;
using PKHeX.Facade;     

namespace PkhexDump
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: PkhexDump <path to save file>");
                return;
            }
            var path = args[0];
            if (!File.Exists(path))
            {
                Console.WriteLine($"File not found: {path}");
                return;
            }

            // Load the save and take the underlying save file
            SaveFile save = Game.LoadFrom(path).SaveFile;

            var allPkm = new List<PKM>();
            // Instance only, so static members of the save type are never inspected.
            const BindingFlags BF = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

            // Iterate all members
            foreach (var m in save.GetType().GetMembers(BF))
            {
                object val = null;
                switch (m)
                {
                    case PropertyInfo pi:
                        var getter = pi.GetGetMethod(true);
                        // Indexers take parameters and write-only properties have no getter, so
                        // both are skipped.
                        if (getter == null || getter.GetParameters().Length != 0) continue;
                        // A getter that throws skips that member instead of stopping the whole
                        // scan.
                        try { val = pi.GetValue(save); } catch { continue; }
                        break;

                    case FieldInfo fi:
                        val = fi.GetValue(save);
                        break;

                    default:
                        continue;
                }

                // If it’s an array…
                if (val is Array arr)
                {
                    // The element type must be exactly PKM, so an array typed with a subclass
                    // element fails both checks below.
                    var elemType = arr.GetType().GetElementType();

                    // flat PKM[]
                    if (elemType == typeof(PKM))
                    {
                        // Null entries and species zero are left out. There is no deduplication,
                        // so a PKM reachable through two members is added twice.
                        foreach (PKM p in arr)
                            if (p is not null && p.Species != 0)
                                allPkm.Add(p);
                    }
                    // jagged PKM[][]
                    else if (elemType?.IsArray == true && elemType.GetElementType() == typeof(PKM))
                    {
                        // Null rows are skipped one by one, and the rest of the jagged array is
                        // still read.
                        foreach (Array row in arr)
                            if (row is not null)
                                foreach (PKM p in row)
                                    if (p is not null && p.Species != 0)
                                        allPkm.Add(p);
                    }
                }
            }

            // Project to the four summary fields
            var summaries = allPkm
                .Select(p => new
                {
                    Species  = ((Species)p.Species).ToString(),
                    Nickname = string.IsNullOrEmpty(p.Nickname) ? null : p.Nickname,
                    Level    = p.CurrentLevel,
                    MetLoc   = p.MetLocation,
                })
                .ToList();

            // Dump to JSON
            var outPath = "all_pokemon.json";
            var opts    = new JsonSerializerOptions { WriteIndented = true };
            // The path is relative to the working directory, and any existing file there is
            // overwritten.
            File.WriteAllText(outPath, JsonSerializer.Serialize(summaries, opts));

            Console.WriteLine($"✅ Wrote {summaries.Count} Pokémon to {outPath}");
        }
    }
}

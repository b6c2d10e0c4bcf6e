/*
 * Writes a zeroed save with a two-member party and one box entry, runs the program's entry point
 * on it in a temporary folder, and checks all_pokemon.json.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace PkhexDump.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void DumpsPartyAndBoxInUse()
        {
            var save = new byte[0x8000];
            // The other boxes then read zeroed banks, so they add nothing.
            save[0x284C] = 0x85; // box 5 in use, its banked copy stale
            save[0x2F2C] = 2;
            save[0x2F34] = 0x54;
            save[0x2F34 + 0x21] = 5;
            save[0x2F34 + 44] = 0x1F; // MissingNo.
            // Nicknames start after six 55-byte slots: 0x2F34 + 6 × 55 = 0x307E; 0x50 ends each.
            new byte[] { 0x8F, 0x88, 0x8A, 0x80, 0x50 }.CopyTo(save, 0x307E);
            save[0x30C0] = 1;
            save[0x30D6] = 0x03;
            save[0x30D6 + 3] = 12;
            // Box nicknames: 0x30D6 + 20 × 44 = 0x3446.
            new byte[] { 0x8D, 0x88, 0x83, 0x8E, 0x91, 0x80, 0x8D, 0xEF, 0x50 }.CopyTo(save, 0x3446);
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            File.WriteAllBytes("red.sav", save);

            typeof(PKHeX.Core.PKM).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "red.sav" } });

            var dumped = JsonDocument.Parse(File.ReadAllText("all_pokemon.json")).RootElement.EnumerateArray()
                .Select(p => $"{p.GetProperty("Species")} {p.GetProperty("Nickname")} {p.GetProperty("Level")}");
            Assert.Equal(new[] { "Pikachu PIKA 5", "NidoranM NIDORAN♂ 12" }, dumped);
        }
    }
}

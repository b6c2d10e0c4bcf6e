// Stand-in for PKHeX.Core and PKHeX.Facade: it reads the party and the 12 PC boxes
// of an international Pokémon Red, Blue or Yellow save (32 KiB .sav).
using System;
using System.IO;
using System.Linq;

namespace PKHeX.Core
{
    public enum Species : ushort
    {
        None, Bulbasaur, Ivysaur, Venusaur, Charmander, Charmeleon, Charizard, Squirtle, Wartortle, Blastoise, Caterpie,
        Metapod, Butterfree, Weedle, Kakuna, Beedrill, Pidgey, Pidgeotto, Pidgeot, Rattata, Raticate, Spearow, Fearow,
        Ekans, Arbok, Pikachu, Raichu, Sandshrew, Sandslash, NidoranF, Nidorina, Nidoqueen, NidoranM, Nidorino,
        Nidoking, Clefairy, Clefable, Vulpix, Ninetales, Jigglypuff, Wigglytuff, Zubat, Golbat, Oddish, Gloom,
        Vileplume, Paras, Parasect, Venonat, Venomoth, Diglett, Dugtrio, Meowth, Persian, Psyduck, Golduck, Mankey,
        Primeape, Growlithe, Arcanine, Poliwag, Poliwhirl, Poliwrath, Abra, Kadabra, Alakazam, Machop, Machoke, Machamp,
        Bellsprout, Weepinbell, Victreebel, Tentacool, Tentacruel, Geodude, Graveler, Golem, Ponyta, Rapidash, Slowpoke,
        Slowbro, Magnemite, Magneton, Farfetchd, Doduo, Dodrio, Seel, Dewgong, Grimer, Muk, Shellder, Cloyster, Gastly,
        Haunter, Gengar, Onix, Drowzee, Hypno, Krabby, Kingler, Voltorb, Electrode, Exeggcute, Exeggutor, Cubone,
        Marowak, Hitmonlee, Hitmonchan, Lickitung, Koffing, Weezing, Rhyhorn, Rhydon, Chansey, Tangela, Kangaskhan,
        Horsea, Seadra, Goldeen, Seaking, Staryu, Starmie, MrMime, Scyther, Jynx, Electabuzz, Magmar, Pinsir, Tauros,
        Magikarp, Gyarados, Lapras, Ditto, Eevee, Vaporeon, Jolteon, Flareon, Porygon, Omanyte, Omastar, Kabuto,
        Kabutops, Aerodactyl, Snorlax, Articuno, Zapdos, Moltres, Dratini, Dragonair, Dragonite, Mewtwo, Mew
    }

    public class PKM
    {
        public ushort Species;
        public string Nickname;
        public int CurrentLevel;
        public int MetLocation; // stays 0: these games keep no met location
    }

    public class SaveFile
    {
        // National numbers of the species indexes 0 to 190; 0 is MissingNo.
        static readonly byte[] National = Convert.FromBase64String("AHBzICMVZCJQAmdsZlheHR9ob4M7l4JaSFx7eAl/cgAAOl8WEE9AS3FDemprGC82YEwAfgB9Um0AOFYygAAAAFMwlQAAAFQ8fJKQkYQ0YgAAACUmGRoAAJOUjI10dQAAGxyKiycohYiHhkIpFy49Pg0ODwBVOTMxVwAACgsMRAA3YSqWj4EAAFkAY1sAZSRuNWkAXT9BERJ5AQNJAHZ3AAAAAE1OExQhHkqJjgBRAAAEBwUIBgAAAAArLC1FRkc=");

        readonly byte[] data;

        public SaveFile(byte[] data) => this.data = data;

        public PKM[] PartyData => ReadList(0x2F2C, 6, 44, 0x21);

        // Other boxes hold data once the player has changed boxes.
        public PKM[][] BoxData => Enumerable.Range(0, 12).Select(box =>
            box == (data[0x284C] & 0x7F) ? ReadList(0x30C0, 20, 33, 3)
            : data[0x284C] < 0x80 ? new PKM[0]
            : ReadList(0x4000 + box / 6 * 0x2000 + box % 6 * 0x462, 20, 33, 3)).ToArray();

        PKM[] ReadList(int offset, int capacity, int size, int levelAt)
        {
            int first = offset + capacity + 2;
            int nicknames = first + capacity * (size + 11);
            return Enumerable.Range(0, data[offset]).Select(i => new PKM
            {
                Species = National.ElementAtOrDefault(data[first + i * size]),
                Nickname = string.Concat(data.Skip(nicknames + i * 11).Take(11).TakeWhile(b => b != 0x50).Select(Letter)),
                CurrentLevel = data[first + i * size + levelAt],
            }).ToArray();
        }

        /// <summary>
        /// Bytes outside these letters, digits and four marks become '?' in this stub, whereas
        /// PKHeX decodes the whole Generation 1 character table.
        /// </summary>
        static char Letter(byte b) => b switch
        {
            >= 0x80 and <= 0x99 => (char)('A' + b - 0x80),
            >= 0xA0 and <= 0xB9 => (char)('a' + b - 0xA0),
            >= 0xF6 => (char)('0' + b - 0xF6),
            0x7F => ' ',
            0xE0 => '\'',
            0xE8 => '.',
            0xEF => '♂',
            0xF5 => '♀',
            _ => '?',
        };
    }
}

namespace PKHeX.Facade
{
    public class Game
    {
        public Core.SaveFile SaveFile { get; init; }

        public static Game LoadFrom(string path) => new Game { SaveFile = new Core.SaveFile(File.ReadAllBytes(path)) };
    }
}

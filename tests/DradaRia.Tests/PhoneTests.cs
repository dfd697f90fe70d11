using System.IO.IsolatedStorage;
using Microsoft.Phone;
using Xunit;

namespace DradaRia.Tests
{
    // The stand-in phone holds one app at a time: these tests run one by one.
    public class PhoneTests
    {
        const string User = "  </Images/user.png> ";
        const string Page = "(ekle)\n[]\n[]\n(çıkar)\n[play /Images/play.png]";
        readonly Emulator phone = new Emulator(() => new App());
        readonly IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with no saved files.
        /// </summary>
        public PhoneTests()
        {
            foreach (var file in store.GetFileNames())
                store.DeleteFile(file);
        }

        string Start(string users = "Ali\nVeli\nCan\n", string groups = "A\nB\nC\n")
        {
            Save("myFileuser.txt", users);
            Save("myFilegroup.txt", groups);
            return phone.Start();
        }

        void Save(string file, string lines)
        {
            using var writer = new StreamWriter(store.OpenFile(file, FileMode.Create));
            writer.Write(lines);
        }

        string Read(string file)
        {
            using var reader = new StreamReader(store.OpenFile(file, FileMode.Open));
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Every command runs in turn, but only the last screen is returned.
        /// </summary>
        string Run(params string[] commands)
        {
            return commands.Select(phone.Run).ToArray()[^1];
        }

        [Fact]
        public void Start_lists_the_saved_entries()
        {
            // With no saved files the list is empty, and only the fixed Page shows.
            Assert.Equal(Page, phone.Start());
            Assert.Equal(User + "Ali Family\n" + User + "Veli Work\n" + Page, Start("Ali\nVeli\n", "Family\nWork\n"));
        }

        [Fact]
        public void Add_shows_the_entries_in_order()
        {
            phone.Start();
            // The text boxes keep the last typed values after adding, so the page shows [Veli] and
            // [Work].
            Assert.Equal(User + "Ali Family\n" + User + "Veli Work\n" + Page.Replace("[]\n[]", "[Veli]\n[Work]"),
                Run("type tb1 Ali", "type tb2 Family", "tap btnekle", "type tb1 Veli", "type tb2 Work", "tap btnekle"));
        }

        [Fact]
        public void Remove_takes_out_the_selected_entry_only()
        {
            // With nothing selected, çıkar leaves the screen as it was after start.
            Assert.Equal(Start(), Run("tap btncikar"));
            Assert.Equal(User + "Ali A\n" + User + "Can C\n" + Page, Run("select LstSample 1", "tap btncikar"));
        }

        [Fact]
        public void Back_saves_the_lists_for_the_next_start()
        {
            Start();
            // Back closes the app, and the files then hold only the two remaining entries.
            Assert.Equal("the app is closed", Run("select LstSample 1", "tap btncikar", "back"));
            Assert.Equal("Ali\nCan\n", Read("myFileuser.txt"));
            Assert.Equal("A\nC\n", Read("myFilegroup.txt"));
            Assert.Equal(User + "Ali A\n" + User + "Can C\n" + Page, Run("start"));
        }

        [Fact]
        public void Play_selects_the_entries_in_turn_until_pause()
        {
            phone.Start();
            // Play on an empty list leaves the app open.
            Assert.StartsWith("(ekle)", Run("appbar 0", "wait 3"));
            Start();
            Assert.EndsWith("[pause /Images/pause.png]", Run("appbar 0"));
            // The waits trace Ali at 1.5 seconds, Veli at 3, then Can and Ali again by 6.
            Assert.StartsWith("> </Images/user.png> Ali", Run("wait 1.5"));
            Assert.Contains("> </Images/user.png> Veli", Run("wait 1.5"));
            Assert.StartsWith("> </Images/user.png> Ali", Run("wait 3"));
            Assert.EndsWith("[play /Images/play.png]", Run("appbar 0"));
            // After pause, five seconds pass with Ali still selected.
            Assert.StartsWith("> </Images/user.png> Ali", Run("wait 5"));
        }
    }
}

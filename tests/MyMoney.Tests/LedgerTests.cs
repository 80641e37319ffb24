/*
 * Drives the main window through Ledger, which starts FormMain in a fresh temporary folder set as
 * the current directory, and Dialogs, which answers the modal boxes an action opens. Each test
 * picks a day, types into fields found by name, presses named buttons and then reads back the
 * day's grid, the totals, the calendar's bold dates and the suggestion lists. Disposing each
 * Ledger closes the form and restores the directory, so every test starts from an empty ledger
 * unless it reopens a folder on purpose.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MyMoney.Tests
{
    /// <summary> The jobs of the main window, through FormMain as the program builds it.</summary>
    public class LedgerTests
    {
        /// <summary>
        /// One fixed day that the tests store entries on; some also use the following day to check
        /// the bold dates and the per-day listing.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 5);

        [Fact]
        public void StartCreatesTheLedgerAndASecondStartShowsWhatTheFirstStored()
        {
            string folder;
            using (var ledger = new Ledger())
            {
                folder = ledger.Folder;
                // Starting the form creates the ledger file in the current directory, which here
                // is the test's own folder.
                Assert.True(File.Exists(Path.Combine(folder, "MyMoney.sdf")));
                Assert.True(ledger.Get<RadioButton>("radioButton_Outgo").Checked);
                ledger.Pick(Day);
                ledger.Append("Food", "12");
            }
            // A second start in the same folder reads the file the first one wrote; the day has to
            // be picked again before the grid lists Food.
            using (var ledger = new Ledger(folder))
            {
                ledger.Pick(Day);
                Assert.Equal(new[] { "Food" }, ledger.Column(0));
            }
        }

        [Fact]
        public void IncomeAndOutgoEachShowOnlyTheirOwnEntries()
        {
            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                ledger.Append("Food", "12");
                // Switching to Income reloads the grid, the category suggestions and the bold
                // dates from income entries alone, and there are none yet, so all three come back
                // empty though Food is stored.
                ledger.Get<RadioButton>("radioButton_Income").Checked = true;
                Assert.Equal(0, ledger.Grid.RowCount);
                Assert.Empty(ledger.Items("comboBox_Category"));
                Assert.Empty(ledger.Get<MonthCalendar>("monthCalendar_Date").BoldedDates);
                ledger.Append("Salary", "3000");
                Assert.Equal(new[] { "Salary" }, ledger.Column(0));

                // Back on Outgo, only the Food entry and its category return; Salary stays with
                // Income.
                ledger.Get<RadioButton>("radioButton_Outgo").Checked = true;
                Assert.Equal(new[] { "Food" }, ledger.Column(0));
                Assert.Equal(new[] { "Food" }, ledger.Items("comboBox_Category"));
            }
        }

        [Fact]
        public void PickingADayListsItsEntriesNewestFirstWithTotals()
        {
            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                ledger.Append("Food", "12");
                ledger.Append("Bus", "2.5");
                // Book goes on the next day, so both days are bolded; the dates are sorted before
                // comparing because the test does not rely on the calendar's order.
                ledger.Pick(Day.AddDays(1));
                ledger.Append("Book", "30");
                Assert.Equal(new[] { Day, Day.AddDays(1) }, ledger.Get<MonthCalendar>("monthCalendar_Date").BoldedDates.OrderBy(d => d));

                ledger.Pick(Day);
                // Bus was appended after Food, so newest first puts it on top; the total is 12 +
                // 2.5 = 14.5 over 2 rows.
                Assert.Equal(new[] { "Bus", "Food" }, ledger.Column(0));
                Assert.Equal("14.5", ledger.Get<TextBox>("textBox_TotalAmount").Text);
                Assert.Equal("2", ledger.Get<TextBox>("textBox_TotalRows").Text);
            }
        }

        [Fact]
        public void PriceQuantityAndAmountKeepInStep()
        {
            using (var ledger = new Ledger())
            {
                var price = ledger.Get<CalInput>("calInput_Price");
                var quantity = ledger.Get<CalInput>("calInput_Quantity");
                var amount = ledger.Get<CalInput>("calInput_Amount");
                // Price 2.5 times quantity 2*2 = 4 gives amount 10; typing amount 20 keeps
                // quantity 4 and makes price 20 / 4 = 5; typing price 8 keeps amount 20 and makes
                // quantity 20 / 8 = 2.5.
                ledger.Fill("calInput_Price", "2.5", "calInput_Quantity", "2*2");
                Assert.Equal(10m, amount.Value);
                ledger.Fill("calInput_Amount", "20");
                Assert.Equal(5m, price.Value);
                ledger.Fill("calInput_Price", "8");
                Assert.Equal(2.5m, quantity.Value);

                // A zero Price gives the whole Amount at quantity 1.
                ledger.Fill("calInput_Price", "0", "calInput_Amount", "7");
                Assert.Equal(new[] { 7m, 1m, 7m }, new[] { price.Value, quantity.Value, amount.Value });

                // Where the decimal separator is a comma, a typed point still reads as one, and
                // the field worked out is written so that it reads back the same.
                var culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // The culture is put back in finally, so a failed assertion still leaves the
                // thread's culture as it was for the tests after this one.
                try
                {
                    ledger.Fill("calInput_Price", "2.5");
                    // With amount 7 kept from before, price 2.5 gives quantity 7 / 2.5 = 2.8.
                    Assert.Equal(new[] { 2.5m, 2.8m, 7m }, new[] { price.Value, quantity.Value, amount.Value });
                }
                finally { Thread.CurrentThread.CurrentCulture = culture; }
            }
        }

        [Fact]
        public void AppendStoresTheEntryForTheDayAndTypeButNotAZeroAmount()
        {
            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                ledger.Fill("comboBox_Category", "Food", "comboBox_Class", "Lunch", "comboBox_Item", "Noodle",
                    "comboBox_PriceUnit", "USD", "comboBox_QuantityUnit", "bowl", "comboBox_Place", "Corner",
                    "comboBox_Person", "Ann", "textBox_Note", "hot", "calInput_Price", "2.5", "calInput_Quantity", "2");
                ledger.Press("button_Append");
                // Price shows as its unit over the quantity unit, quantity with its unit, and
                // amount 2.5 × 2 = 5 in the price unit; only the first nine cells are compared.
                Assert.Equal(new[] { "Food", "Lunch", "Noodle", "2.5 USD/bowl", "2 bowl", "5 USD", "Corner", "Ann", "hot" },
                    ledger.Row(0).Take(9));

                // An amount of 0, typed or worked out from "5-5", is not stored, so the grid keeps
                // its single row.
                ledger.Append("Nothing", "0");
                ledger.Append("Nothing", "5-5");
                Assert.Equal(1, ledger.Grid.RowCount);
            }
        }

        [Fact]
        public void ClickingARowFillsTheFieldsAndModifyStoresThem()
        {
            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                ledger.Fill("comboBox_Category", "Food", "comboBox_Class", "Lunch", "comboBox_Item", "Noodle",
                    "comboBox_PriceUnit", "USD", "comboBox_QuantityUnit", "bowl", "comboBox_Person", "Ann",
                    "calInput_Price", "2.5", "calInput_Quantity", "2");
                ledger.Press("button_Append");
                ledger.Fill("comboBox_Category", "Bus", "comboBox_PriceUnit", "EUR", "comboBox_QuantityUnit", "ride",
                    "calInput_Amount", "3");
                ledger.Press("button_Append");

                // Row 1 is Food, since Bus was appended later and lists first; clicking it loads
                // every field of that entry and enables Modify.
                ledger.ClickRow(1);
                Assert.True(ledger.Get<Button>("button_Modify").Enabled);
                Assert.Equal(new[] { "Food", "Lunch", "Noodle", "USD", "bowl", "Ann" },
                    new[] { "comboBox_Category", "comboBox_Class", "comboBox_Item", "comboBox_PriceUnit", "comboBox_QuantityUnit", "comboBox_Person" }
                        .Select(c => ledger.Get<ComboBox>(c).Text));
                Assert.Equal(new[] { 2.5m, 2m, 5m }, new[] { "calInput_Price", "calInput_Quantity", "calInput_Amount" }
                    .Select(c => ledger.Get<CalInput>(c).Value));

                // Quantity 4 at price 2.5 makes amount 10; Place was never filled for this entry,
                // so its cell reads empty, and the row keeps its place at index 1.
                ledger.Fill("calInput_Quantity", "4", "textBox_Note", "for two");
                ledger.Press("button_Modify");
                Assert.Equal(new[] { "Food", "Lunch", "Noodle", "2.5 USD/bowl", "4 bowl", "10 USD", "", "Ann", "for two" },
                    ledger.Row(1).Take(9));

                // Clicking the same row a second time deselects it, which disables Delete again.
                ledger.ClickRow(0);
                Assert.True(ledger.Get<Button>("button_Delete").Enabled);
                ledger.ClickRow(0);
                Assert.False(ledger.Get<Button>("button_Delete").Enabled);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedEntry()
        {
            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                ledger.Append("Food", "12");
                ledger.Append("Bus", "3");
                // Row 1 is Food under newest first; after deleting it, only Bus remains and the
                // total drops to 3.
                ledger.ClickRow(1);
                ledger.Press("button_Delete");
                Assert.Equal(new[] { "Bus" }, ledger.Column(0));
                Assert.Equal("3", ledger.Get<TextBox>("textBox_TotalAmount").Text);
            }
        }

        [Fact]
        public void SuggestionsListTheValuesInUseNewestFirstAndFollowTheChoice()
        {
            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                // Every entry fills all suggestion fields, uses one unit for both price and
                // quantity, and has amount 1 so that it is stored.
                Action<string, string, string, string, string, string> append = (category, cls, item, place, person, unit) =>
                {
                    ledger.Fill("comboBox_Category", category, "comboBox_Class", cls, "comboBox_Item", item, "comboBox_Place", place,
                        "comboBox_Person", person, "comboBox_PriceUnit", unit, "comboBox_QuantityUnit", unit, "calInput_Amount", "1");
                    ledger.Press("button_Append");
                };
                append("Food", "Lunch", "Noodle", "Corner", "Ann", "USD");
                append("Food", "Drink", "Tea", "Station", "Bob", "USD");
                append("Bus", "", "", "Corner", "Ann", "EUR");
                append("Food", "Lunch", "Rice", "Station", "Bob", "USD");

                // Each list holds distinct values ordered by their latest use: Food was last used
                // in the fourth entry and Bus in the third, and in the same way Station and Bob
                // come before Corner and Ann, and USD before EUR.
                Assert.Equal(new[] { "Food", "Bus" }, ledger.Items("comboBox_Category"));
                Assert.Equal(new[] { "Station", "Corner" }, ledger.Items("comboBox_Place"));
                Assert.Equal(new[] { "Bob", "Ann" }, ledger.Items("comboBox_Person"));
                Assert.Equal(new[] { "USD", "EUR" }, ledger.Items("comboBox_PriceUnit"));
                Assert.Equal(new[] { "USD", "EUR" }, ledger.Items("comboBox_QuantityUnit"));
                // Class suggestions follow the chosen category: Lunch, last used in the fourth
                // entry, comes before Drink from the second, and Bus's empty class is not among
                // them.
                ledger.Fill("comboBox_Category", "Food");
                Assert.Equal(new[] { "Lunch", "Drink" }, ledger.Items("comboBox_Class"));
                // Item suggestions follow the chosen class: Rice from the fourth entry comes
                // before Noodle from the first, and Tea, filed under Drink, is left out.
                ledger.Fill("comboBox_Class", "Lunch");
                Assert.Equal(new[] { "Rice", "Noodle" }, ledger.Items("comboBox_Item"));
            }
        }

        [Fact]
        public void ImportMergesTheEntriesOfAnotherLedgerOnlyWhenConfirmed()
        {
            // Builds a second ledger file directly through Money, with one Gift entry on the same
            // day, and disposes it before the import opens that file.
            string other = Path.Combine(Ledger.NewFolder(), "other.sdf");
            var money = new Money(other);
            money.CreateDatabase();
            money.NormalIO.InsertOnSubmit(new Normal { Date = Day, Category = "Gift", Class = "", Item = "", Price = 8, PriceUnit = "", Quantity = 1, QuantityUnit = "", Amount = 8, Place = "", Person = "", Note = "", AppendedTime = new DateTime(2020, 1, 1) });
            money.SubmitChanges();
            money.Dispose();

            using (var ledger = new Ledger())
            {
                ledger.Pick(Day);
                ledger.Append("Food", "12");
                var import = ledger.Get<ToolStripMenuItem>("fileToolStripMenuItem_Import");
                // The file dialog gets the path and Open, then the confirmation gets No; the grid
                // still holds only Food, so nothing was merged.
                Dialogs.Answer(import.PerformClick, other + "|Open", "No");
                Assert.Equal(new[] { "Food" }, ledger.Column(0));

                // After Yes, a third box reports the result and messages[2] is its text; Gift,
                // whose AppendedTime lies long before Food's, lists after it.
                var messages = Dialogs.Answer(import.PerformClick, other + "|Open", "Yes", "OK");
                Assert.Equal("Success!", messages[2]);
                Assert.Equal(new[] { "Food", "Gift" }, ledger.Column(0));
            }
        }

        [Fact]
        public void AboutShowsTheVersionAndExitCloses()
        {
            using (var ledger = new Ledger())
            {
                // The About box is answered with OK, and its text begins with the program's name
                // and the assembly's version.
                var messages = Dialogs.Answer(ledger.Get<ToolStripMenuItem>("helpToolStripMenuItem_About").PerformClick, "OK");
                Assert.StartsWith("MyMoney v" + typeof(FormMain).Assembly.GetName().Version, messages[0]);
                ledger.Get<ToolStripMenuItem>("fileToolStripMenuItem_Exit").PerformClick();
                // Either outcome passes, so Exit may dispose the form or only hide it;
                // Ledger.Dispose closes the form only if it is not already disposed.
                Assert.True(ledger.Form.IsDisposed || !ledger.Form.Visible);
            }
        }
    }
}

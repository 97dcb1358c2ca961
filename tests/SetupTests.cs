/*
 * Feeds script calls as lines on standard input and checks the printed page loads, JSON answers
 * and carrier output. The cases cover label lookup on load, a missing view state, moving back and
 * forward to the install, and closing early.
 */
using System;
using System.IO;
using Xunit;

namespace UT008.Tests
{
    public class SetupTests
    {
        /// <summary>
        /// Json.NET's $type entry names DOMCheckBox, so interface-typed control values can be read
        /// as a concrete class; the answers carry no $type.
        /// </summary>
        private const string CheckBoxType = "\"$type\":\"GenericSetup.DOM.DOMCheckBox, GenericSetup\"";

        private static readonly string Setting1 = "{\"Controls\":{\"CheckBox1\":{" + CheckBoxType + ",\"Checked\":true},\"CheckBox2\":{" + CheckBoxType + ",\"Checked\":false},\"CheckBox3\":{" + CheckBoxType + ",\"Checked\":true}}}";

        private static readonly string Setting2 = "{\"Controls\":{\"CheckBox1\":{" + CheckBoxType + ",\"Checked\":true},\"CheckBox2\":{" + CheckBoxType + ",\"Checked\":true},\"CheckBox3\":{" + CheckBoxType + ",\"Checked\":true},\"CheckBox4\":{" + CheckBoxType + ",\"Checked\":false},\"CheckBox5\":{" + CheckBoxType + ",\"Checked\":true}}}";

        /// <summary>
        /// Console.In feeds one script call per line, with the action first; every page load,
        /// answer and echoed carrier line lands in the captured output.
        /// </summary>
        private static string[] RunSetup(StringReader input)
        {
            var output = new StringWriter();
            Console.SetIn(input);
            Console.SetOut(output);
            new PartnerSetup(new string[0]).Run();
            return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void LoadAnswersTheLabelsAndKeepsTheViewState()
        {
            var answer = "{\"Succeed\":true,\"ViewState\":{\"Controls\":{\"CheckBox1\":{\"Value\":\"Setting 1, option 1\",\"Checked\":true},\"CheckBox2\":{\"Value\":\"not a key\",\"Checked\":false}}}}";
            // SETTING1_CHECKBOX1 is replaced from Resources and "not a key" is kept; the bare
            // second LOAD gets the same answer back.
            var lines = RunSetup(new StringReader("LOAD {\"Controls\":{\"CheckBox1\":{" + CheckBoxType + ",\"Value\":\"SETTING1_CHECKBOX1\",\"Checked\":true},\"CheckBox2\":{" + CheckBoxType + ",\"Value\":\"not a key\",\"Checked\":false}}}\nLOAD\n"));

            Assert.Equal(new[] { "page Setting1EventHandler", answer, answer }, lines);
        }

        [Fact]
        public void LoadWithNoViewStateAnswersNoControls()
        {
            var lines = RunSetup(new StringReader("LOAD\n"));

            Assert.Equal(new[] { "page Setting1EventHandler", "{\"Succeed\":true,\"ViewState\":{\"Controls\":{}}}" }, lines);
        }

        [Fact]
        public void NextAndBackMoveThroughThePagesAndTheLastNextInstallsTheCarrier()
        {
            // The first GO_BACK is ignored on page 0; the last GO_NEXT steps past the final page,
            // so the run ends and installs.
            var lines = RunSetup(new StringReader("GO_BACK\nGO_NEXT " + Setting1 + "\nGO_BACK\nGO_NEXT " + Setting1 + "\nGO_NEXT " + Setting2 + "\n"));

            Assert.Equal(new[] { "page Setting1EventHandler", "page Setting2EventHandler", "page Setting1EventHandler", "page Setting2EventHandler", "carrier 1010010101110110 /CAMPAIGN 180" }, lines);
        }

        [Fact]
        public void CloseEndsTheSetupWithoutTheCarrier()
        {
            var input = new StringReader("CLOSE_REQUEST\nCLOSE_CANCELED\nGO_NEXT " + Setting1 + "\nCLOSE_REQUEST\nCLOSE\nGO_NEXT " + Setting1 + "\n");
            var answer = "{\"Succeed\":true,\"ViewState\":null}";
            var lines = RunSetup(input);

            Assert.Equal(new[] { "page Setting1EventHandler", answer, answer, "page Setting2EventHandler", answer }, lines);
            // CLOSE stops the host's loop, so the final line is left unread and no carrier line
            // appears.
            Assert.Equal("GO_NEXT " + Setting1, input.ReadLine());
        }
    }
}

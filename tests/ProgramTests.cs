/*
 * Tests for the translation_initializer program, which is run through its assembly entry point
 * against a throwaway directory tree and judged by the en-US.json it leaves behind. Run builds the
 * tree, starts the program from a working directory two levels below the root, and then restores
 * the process state and deletes everything.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace translation_initializer.Tests
{
    public class ProgramTests
    {
        // Writes json to <temp>/assets/i18n/en-US.json, starts the program from <temp>/tools/i18n
        // and returns the file as the program left it.
        static string Run(string json)
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string file = Path.Combine(root, "assets", "i18n", "en-US.json");
            string workingDirectory = Path.Combine(root, "tools", "i18n");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Directory.CreateDirectory(workingDirectory);
            // Passing null skips writing, so the file is absent for the missing-file test.
            if (json != null)
                File.WriteAllText(file, json);
            // The current directory is process-wide, so it is restored in finally to keep other
            // tests unaffected.
            string previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(workingDirectory);
            try
            {
                // Exceptions from the program arrive wrapped in TargetInvocationException, because
                // the invoke goes through reflection.
                Assembly.Load("translation_initializer").EntryPoint.Invoke(null, new object[] { new string[0] });
                return File.ReadAllText(file);
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
                // Recursive delete runs even when the program throws.
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void FillsEmptyValueFromItsKeyAndRewritesFileIndented()
        {
            string written = Run("{\"menu\": {\"save-file\": \"\"}}");

            // JObject.ToString() produces indented text, so exact string equality checks the
            // layout as well as the values.
            Assert.Equal(JObject.Parse("{\"menu\": {\"save-file\": \"Save File\"}}").ToString(), written);
        }

        [Fact]
        public void FillsRootNullAndOddKeysAndLeavesContainersArraysAndTextAlone()
        {
            string written = Run("{\"title\": \"\", \"menu\": {\"save-file\": \"\", \"open\": \"Open it\", \"sub\": {\"close-all-tabs\": null, \"a--b\": \"\", \"-x\": \"\"}, \"group\": {}, \"none\": []}, \"list\": [\"\", \"x\"]}");

            // Worked cases: "a--b" becomes "A B", "-x" becomes "X", and null becomes "Close All
            // Tabs".
            JObject expected = JObject.Parse("{\"title\": \"Title\", \"menu\": {\"save-file\": \"Save File\", \"open\": \"Open it\", \"sub\": {\"close-all-tabs\": \"Close All Tabs\", \"a--b\": \"A B\", \"-x\": \"X\"}, \"group\": {}, \"none\": []}, \"list\": [\"\", \"x\"]}");
            Assert.Equal(expected.ToString(), written);
        }

        [Fact]
        public void MissingFileEndsTheProgramWithItsException()
        {
            var thrown = Assert.Throws<TargetInvocationException>(() => Run(null));

            Assert.IsType<FileNotFoundException>(thrown.InnerException);
        }
    }
}

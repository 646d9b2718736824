/*
 * Command-line entry point that maps five verbs to options classes, each with required source (-s)
 * and output (-o) values. It dispatches the parsed options to a handler whose integer result
 * becomes the process exit code. Two verbs split a Word document into per-question files in an
 * output directory. The other three generate a single output document from a source metadata file.
 */
using CommandLine;
using System;
using System.Collections.Generic;
using WordManager.Generator;
using WordManager.Spliter;

namespace WordManager {
    class Program {
        /// <summary>
        /// Options for the materials splitter; OutputDir is later joined to file names by plain
        /// string concatenation, so it has to end with a path separator.
        /// </summary>
        [Verb("sm", HelpText = "Split Materials Word Document")]
        class SplitMaterialsOptions {
            [Option('s', "source", Required = true, HelpText = "Input files to be processed.")]
            public string SourceFile {
                get;
                set;
            }

            [Option('o', "output", Required = true, HelpText = "Output directory to store splited word document.")]
            public string OutputDir {
                get;
                set;
            }
        }

        /// <summary>
        /// Options for splitting a document whose questions have no shared material; same directory
        /// rule as the materials verb.
        /// </summary>
        [Verb("ss", HelpText = "Split Not Materials Word Document")]
        class SplitSimpleOptions {
            [Option('s', "source", Required = true, HelpText = "Input files to be processed.")]
            public string SourceFile {
                get;
                set;
            }

            [Option('o', "output", Required = true, HelpText = "Output directory to store splited word document.")]
            public string OutputDir {
                get;
                set;
            }
        }

        /// <summary>
        /// Options for PaperGenerator: a source metadata file and a single output document path.
        /// </summary>
        [Verb("pg", HelpText = "Generation Paper Word Document")]
        class GeneratePaperOptions {
            [Option('s', "source", Required = true, HelpText = "Generation files to be processed.")]
            public string SourceFile {
                get;
                set;
            }

            [Option('o', "output", Required = true, HelpText = "Output File.")]
            public string OutputFile {
                get;
                set;
            }
        }

        /// <summary>
        /// Options for AdPaperGenerator, with the same source and output shape as the other
        /// generator verbs.
        /// </summary>
        [Verb("pgadall", HelpText = "Generation Ad Paper Word Document")]
        class GenerateAdPaperOptions {
            [Option('s', "source", Required = true, HelpText = "Generation files to be processed.")]
            public string SourceFile {
                get;
                set;
            }

            [Option('o', "output", Required = true, HelpText = "Output File.")]
            public string OutputFile {
                get;
                set;
            }
        }

        /// <summary>
        /// Options for AdAnswerPaperGenerator: a JSON array of question and answer entries, and the
        /// path of the answer document to save.
        /// </summary>
        [Verb("pgadanswer", HelpText = "Generation Ad Paper Answer Word Document")]
        class GenerateAdAnswerPaperOptions {
            [Option('s', "source", Required = true, HelpText = "Generation files to be processed.")]
            public string SourceFile {
                get;
                set;
            }

            [Option('o', "output", Required = true, HelpText = "Output File.")]
            public string OutputFile {
                get;
                set;
            }
        }

        /// <summary>
        /// MapResult runs exactly one lambda: the one matching the parsed verb, or the error
        /// handler when parsing fails or help or version is requested.
        /// </summary>
        static int Main(string[] args)
        {
            return Parser.Default.ParseArguments<SplitMaterialsOptions, SplitSimpleOptions, GeneratePaperOptions, GenerateAdPaperOptions, GenerateAdAnswerPaperOptions>(args)
              .MapResult(
                (SplitMaterialsOptions opts) => SplitMaterialsWord(opts),
                (SplitSimpleOptions opts) => SplitSimpleWord(opts),
                (GeneratePaperOptions opts) => GeneratePaper(opts),
                (GenerateAdPaperOptions opts) => GenerateAdPaper(opts),
                (GenerateAdAnswerPaperOptions opts) => GenerateAdAnswerPaper(opts),
                errs => HandlerErrors(errs));
        }

        /// <summary>
        /// Exit code 1 when the splitter reports failure; an ArgumentException from Process for
        /// empty paths is not caught here and propagates out of Main.
        /// </summary>
        private static int SplitMaterialsWord(SplitMaterialsOptions options) {
            var spliter = new MaterialsWordSpliter(options.SourceFile, options.OutputDir);
            if(!spliter.Process()) {
                return 1;
            }

            return 0;
        }

        private static int SplitSimpleWord(SplitSimpleOptions options) {
            var spliter = new SimpleWordSpliter(options.SourceFile, options.OutputDir);
            if(!spliter.Process()) {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Generator status codes pass straight through as the exit code.
        /// </summary>
        private static int GeneratePaper(GeneratePaperOptions options) {
            var generator = new PaperGenerator();
            return generator.DoGenerator(options.SourceFile, options.OutputFile);
        }

        private static int GenerateAdPaper(GenerateAdPaperOptions options) {
            var generator = new AdPaperGenerator();
            return generator.DoGenerator(options.SourceFile, options.OutputFile);
        }

        private static int GenerateAdAnswerPaper(GenerateAdAnswerPaperOptions options) {
            var generator = new AdAnswerPaperGenerator();
            return generator.DoGenerator(options.SourceFile, options.OutputFile);
        }

        /// <summary>
        /// Parser.Default writes its own usage and help text; this handler only prints the errors
        /// object and forces exit code 1.
        /// </summary>
        private static int HandlerErrors(IEnumerable<Error> errors) {
            Console.Out.WriteLine(errors);

            return 1;
        }
    }
}

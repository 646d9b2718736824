/*
 * Template base for the splitters: Process rejects empty source or target paths with an
 * ArgumentException, then runs the subclass's DoSplit and returns its result.
 */
using System;

namespace WordManager.Spliter {
    abstract class BaseWordSpliter {
        protected readonly string sourceFile;
        protected readonly string targetDirectory;

        protected BaseWordSpliter(string sourceFile, string targetDirectory) {
            this.sourceFile = sourceFile;
            this.targetDirectory = targetDirectory;
        }

        /// <summary>
        /// Validation failures throw rather than return false; false comes only from DoSplit.
        /// </summary>
        public bool Process() {
            if (String.IsNullOrEmpty(this.sourceFile)) {
                throw new ArgumentException("source file is null or empty");
            }

            if (String.IsNullOrEmpty(this.targetDirectory)) {
                throw new ArgumentException("target directory is null or empty");
            }

            return DoSplit();
        }

        protected abstract bool DoSplit();
    }
}

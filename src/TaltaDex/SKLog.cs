/*
 * Writes level-tagged log lines to the console, either through static methods or through an
 * instance that adds a name in brackets after the level tag. Every path ends in writeLog, which
 * prints the text in the pieces that SplitInParts produces with a limit of 32000. Debug-level
 * output is dropped: the debug methods are empty and both log and ilog skip the DEBUG level, so
 * debug text never reaches the console.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Reflection;
using TaltaDex.extensions;

namespace TaltaDex
{

    public class SKLog
    {
        /// <summary>
        /// This is the name that ilog inserts. It stays empty when a constructor gets null or
        /// cannot resolve the caller.
        /// </summary>
        private string _name = "";

        public SKLog()
        {
            try
            {
                // Frame 1 is the method that called this constructor, so new SKLog() inside a
                // class's method takes that class's name. If the lookup fails, the error is
                // printed and the name stays empty.
                MethodBase method = new System.Diagnostics.StackFrame(1).GetMethod();
                _name = method.DeclaringType.Name;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        public SKLog(string name)
        {
            if (name != null)
                _name = name;
        }
        public SKLog(object obj)
        {
            if (obj != null)
                _name = obj.GetType().Name;
        }


        /// <summary>
        /// Levels outside the four handled ones get no tag at all.
        /// </summary>
        private static string stringForErrorLevel(SKLOGLEVEL level)
        {
            string str = "";
            switch (level)
            {
                case SKLOGLEVEL.SKLOGLEVEL_DEBUG:
                    str = str + "DEBUG: ";
                    break;
                case SKLOGLEVEL.SKLOGLEVEL_INFO:
                    str = str + "INFO: ";
                    break;
                case SKLOGLEVEL.SKLOGLEVEL_WARNING:
                    str = str + "WARNING: ";
                    break;
                case SKLOGLEVEL.SKLOGLEVEL_ERROR:
                    str = str + "ERROR: ";
                    break;
                default:
                    break;
            }
            return str;
        }

        public static void writeLog(string formattedMessage)
        {
            if (formattedMessage != null)
            {
                var parts = formattedMessage.SplitInParts(32000);
                foreach(var part in parts)
                {
                    Console.WriteLine(part);
                }
            }
        }



        public static void log()
        {
        }
        public static void log(SKLOGLEVEL level, string message)
        {
            if (level != SKLOGLEVEL.SKLOGLEVEL_DEBUG)
                writeLog(stringForErrorLevel(level) + message);
        }

        /// <summary>
        /// Routes to debug(Exception), which writes nothing, so exceptions logged here are silent.
        /// </summary>
        public static void log(Exception e)
        {
            debug(e);
        }
        public static void debug(Exception e)
        {
        }
        public static void info(Exception e)
        {
            log(SKLOGLEVEL.SKLOGLEVEL_INFO, e.Message);
        }
        public static void warning(Exception e)
        {
            log(SKLOGLEVEL.SKLOGLEVEL_WARNING, e.Message);
        }
        public static void error(Exception e)
        {
            // The stack trace is appended directly after the message with no separator.
            log(SKLOGLEVEL.SKLOGLEVEL_ERROR, e.Message + e.StackTrace);
        }

        public static void debug(String message)
        {
        }

        public static void info(String message)
        {
            log(SKLOGLEVEL.SKLOGLEVEL_INFO, message);
        }

        public static void warning(String message)
        {
            log(SKLOGLEVEL.SKLOGLEVEL_WARNING, message);
        }

        public static void error(String message)
        {
            log(SKLOGLEVEL.SKLOGLEVEL_ERROR, message);
        }


        public void ilog()
        {
        }
        public void ilog(SKLOGLEVEL level, string message)
        {
            // Produces text such as INFO: [Orders]message, with no space between the bracketed
            // name and the message.
            if (level != SKLOGLEVEL.SKLOGLEVEL_DEBUG)
                writeLog(stringForErrorLevel(level) + "[" + _name + "]" + message);
        }

        public void ilog(Exception e)
        {
            // Logs at ERROR level, but unlike the static error it carries only the message,
            // without the stack trace.
            ilog(SKLOGLEVEL.SKLOGLEVEL_ERROR, e.Message);
        }
        public void idebug(string message)
        {
        }

        public void iinfo(string message)
        {
            ilog(SKLOGLEVEL.SKLOGLEVEL_INFO, message);
        }

        public void iwarning(string message)
        {
            ilog(SKLOGLEVEL.SKLOGLEVEL_WARNING, message);
        }

        public void ierror(string message)
        {
            ilog(SKLOGLEVEL.SKLOGLEVEL_ERROR, message);
        }

        public void Debug(string message)
        {
        }

        public void Info(string message)
        {
            ilog(SKLOGLEVEL.SKLOGLEVEL_INFO, message);
        }

        public void Warning(string message)
        {
            ilog(SKLOGLEVEL.SKLOGLEVEL_WARNING, message);
        }

        public void Error(string message)
        {
            ilog(SKLOGLEVEL.SKLOGLEVEL_ERROR, message);
        }
    }
}

/*
 * Writes CSV text to disk and moves, renames or deletes such files by folder and name, with no
 * shared state between calls. SaveCsvToFile forces a .csv extension and lets I/O errors reach the
 * caller; the other three methods use the name exactly as given and catch every exception, only
 * printing its message to the console.
 */
using System;
using System.IO;

namespace CyreFen.ConnectorsServices
{
    public class CSVFileService
    {
        public void SaveCsvToFile(string csvContent, string filePath,string fileName,string backupFilePath)
        {           
            // ChangeExtension replaces any existing extension, so "sales.txt" and "sales" both
            // become "sales.csv".
            string fileLocation = Path.Combine(filePath, Path.ChangeExtension(fileName,".csv"));

            File.WriteAllText(fileLocation, csvContent);

            // The backup copy is skipped only when backupFilePath is null, and it overwrites any
            // earlier backup of the same name.
            if (backupFilePath != null)
            {
                System.IO.File.Copy(fileLocation, backupFilePath + "\\" + Path.ChangeExtension(fileName, ".csv"),true);
            }
        }
        public void MoveCsvFile(string csvName, string csvLocation, string destinationPath)
        {
            string sourcePath = Path.Combine(csvLocation, csvName);
            string destinationFilePath = Path.Combine(destinationPath, csvName);

            try
            {
                // Create the destination directory if it doesn't exist
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }

                // Move the file
                File.Move(sourcePath, destinationFilePath,true);
                Console.WriteLine($"File moved from {sourcePath} to {destinationFilePath}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred: {ex.Message}");
            }
        }
        public void RenameCsvFile(string csvLocation, string currentName, string newName)
        {
            string originalFilePath = Path.Combine(csvLocation, currentName);
            string newFilePath = Path.Combine(csvLocation, newName);

            try
            {
                // No overwrite flag here, so an existing file with the new name makes the move
                // throw; the error is only printed.
                File.Move(originalFilePath, newFilePath);
                Console.WriteLine($"File renamed from {currentName} to {newName}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred: {ex.Message}");
            }
        }
        public void DeleteCsvFile(string csvLocation, string csvName)
        {
            string filePath = Path.Combine(csvLocation, csvName);

            try
            {
                // File.Delete does not throw when the file itself is absent, so the success
                // message prints even then.
                File.Delete(filePath);
                Console.WriteLine($"File {csvName} deleted from {csvLocation}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred: {ex.Message}");
            }
        }
    }
}

// The data library's example: connects to MariaDB, creates and initialises a database, stores a
// project and lists the projects.
using System;
using System.Globalization;
using System.Linq;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;

namespace GarraTo.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The first argument names the database, else "garrato_example"; the name goes
            // straight into the connection string, so it also picks the database that is checked,
            // created and filled below.
            string database = args.Length > 0 ? args[0] : "garrato_example";
            string connectionString = "Server=127.0.0.1;Port=3306;Database=" + database + ";User Id=garrato;Password=garrato";
            // Registered here, ahead of the first GarraToPMModel created below.
            GarraToPMModelConnection.SetInstance(connectionString, DBMSType.MYSQL);

            bool exists;
            // The existence check runs in a model of its own, which is disposed before any
            // creation starts.
            using (var model = new GarraToPMModel())
                exists = model.Database.Exists();

            // Creation and initialisation run only when the database is missing, so a second run
            // with the same name just adds another project.
            if (!exists)
            {
                // CreateDatabase disposes the model's connection: the initialisation takes a new model.
                using (var model = new GarraToPMModel())
                    model.CreateDatabase();
                using (var model = new GarraToPMModel())
                    model.InitializeDatabase(CultureInfo.GetCultureInfo("en-US"));
                Console.WriteLine("Created and initialised database " + database);
            }

            using (var model = new GarraToPMModel())
            {
                var project = new Project();
                // The second argument names the project; without it the name ends in the local
                // time in the sortable "s" format, yyyy-MM-ddTHH:mm:ss.
                project.Name = args.Length > 1 ? args[1] : "Example project " + DateTime.Now.ToString("s");
                model.Add(project);
                model.SaveChanges();
                Console.WriteLine("Stored project " + project.Number + " " + project.Name);
            }

            using (var model = new GarraToPMModel())
            {
                // A fresh model lists the projects; ToList runs the query, ordered by
                // CreatedDateTime, before any line is printed, each as number, tab, name.
                foreach (var project in model.GetQueryable<Project>().OrderBy(p => p.CreatedDateTime).ToList())
                    Console.WriteLine(project.Number + "\t" + project.Name);
            }
            // Returns 0 on every path through the code here.
            return 0;
        }
    }
}

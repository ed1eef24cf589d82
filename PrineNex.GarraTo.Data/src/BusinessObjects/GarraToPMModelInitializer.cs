/*
 * Seeds and upgrades a project-management database through one data model. InitializeDatabase
 * first fixes the setup language. It then stores master licenses, role permissions and
 * configuration keys. On a database judged new, it also creates lookup rows, working times,
 * templates, views and three demo projects. Most Create methods look up a fixed primary key
 * through GetSingleBusinessObject, which loads and caches every row of a type once, and add an
 * object only when that key is missing, so a repeated run does not add those rows again. Update
 * methods repair existing rows, such as plannings, working times and document relations that lack
 * a calendar or a project. Changes are collected in the model and saved mainly in two batches:
 * seed and update data first, demo data second.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
#region using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Security;
using PrineNex.Common.Telemetry;
using PrineNex.Common.Threading;
using PrineNex.Common.Utils;
using PrineNex.Common.Web.Azure;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Security;
#endregion

/// <summary>
/// Holds per-run state: the model, the language code, the lookup cache, the demo counter and lazily
/// loaded lists. The cache and the report list are filled once per instance and never refreshed. A
/// second InitializeDatabase call on the same instance therefore sees rows as they were at the
/// first load.
/// </summary>
internal class GarraToPMModelInitializer
{
    #region Member

    /// <summary>
    /// Every load, add and save in this class goes through this model, which is set once by the
    /// constructor and never replaced.
    /// </summary>
    private readonly GarraToPMModel _dataModel;
    /// <summary>
    /// Division assigned to each demo project. CreateDivisions creates it under the root division
    /// with position 3.
    /// </summary>
    private static readonly Guid MARKETING_ID = new Guid("1D6B9CEC-354D-4F05-87DB-5F0134CD87BB");
    /// <summary>
    /// Category linked to each demo project through a ProjectCategoryRelation. CreateCategories
    /// creates it.
    /// </summary>
    private static readonly Guid KEYPROJECT_ID = new Guid("a7103ba7-6c71-42f3-a755-cfe273073dad");
    /// <summary>
    /// Status given to each demo project. CreateProjectStates creates it with ordinal position 0
    /// and progress 0.
    /// </summary>
    private static readonly Guid PROJECTSTATEOPEN_ID = new Guid("c08d45c3-4756-433e-828a-1d57b0c14473");
    private static readonly Guid CLIENT_ID = new Guid("84829D1C-3579-470D-BE92-559018143998");
    /// <summary>
    /// Primary key looked up by SetupContact. Because it is fixed, a later run finds the same
    /// contact instead of creating another one.
    /// </summary>
    private static readonly Guid SETUPCONTACT_ID = new Guid("FBCFF1A2-72A9-4D7A-BEC8-8E149A354989");
    /// <summary>
    /// Parent of every other seeded division. UpdateDivisions also assigns it to any division left
    /// without a parent.
    /// </summary>
    private static readonly Guid ROOTDIVISION_ID = new Guid("F7270254-3C5D-4117-9D5C-69A90E3D9082");
    /// <summary>
    /// Running demo project counter. It starts at 0 for each instance, and each demo method raises
    /// it before use, so the first demo project built gets 1.
    /// </summary>
    private int incremential = 0;

    /// <summary>
    /// Filled on the first read of SetupContact, either from the database or with a newly created
    /// contact.
    /// </summary>
    private Contact _setupContact;
    /// <summary>
    /// Lower-case language code set by InitializeDatabase before any other step. It stays null
    /// until then, so none of the localized methods may run earlier.
    /// </summary>
    private string _isoCode;
    /// <summary>
    /// Report snapshot loaded on first use by GarraToReports. Reports added during the run are not
    /// put into it.
    /// </summary>
    private BusinessObjectList<Report> _garratoReports;
    /// <summary>
    /// Per-type lists of all loaded rows, filled by GetSingleBusinessObject and read by every
    /// existence check.
    /// </summary>
    private Dictionary<Type, IEnumerable> _cache;
    /// <summary>
    /// Lazily built map from an element type and change pair to the notification type given to a
    /// new notification.
    /// </summary>
    private Dictionary<Tuple<ElementTypes, ChangeStates>, OutlookNotificationTypes> _defaultNotificationTypes;
private string _masterLicense;

    #endregion

    #region Properties

    /// <summary>
    /// Returns the contact recorded as creator of the demo projects. It reads the stored contact by
    /// its fixed key, or creates one once per instance.
    /// </summary>
    private Contact SetupContact
    {
        get
        {
            // The contact is created only if no contact with the fixed setup id is loaded. It is
            // also made the current contact, so demo projects get it as project manager.
            if (null == _setupContact)
            {
                //retrieve setup contact if it already exists
                _setupContact = GetSingleBusinessObject<Contact>(SETUPCONTACT_ID);
                //if setup contact doesn't exist, create it!
                if (null == _setupContact)
                {
                    // The new contact's strings depend only on the language: German placeholder
                    // names and mail address for "de", English ones for every other code.
                    _setupContact = new Contact();
                    _setupContact.EntryId = SETUPCONTACT_ID.ToString();
                    // A fresh security identifier is generated for the new contact, so each
                    // database that creates it gets its own value.
                    _setupContact.Sid = IQIdentity.GenerateSecurityIdentifier().ToString();
                    _setupContact.Name = IsoCode.Equals("de") ? "Max Mustermann" : "John Doe";
                    _setupContact.DisplayName = IsoCode.Equals("de") ? "Max Mustermann" : "John Doe";
                    _setupContact.FirstName = IsoCode.Equals("de") ? "Max" : "John";
                    _setupContact.LastName = IsoCode.Equals("de") ? "Mustermann" : "Doe";
                    _setupContact.Email = IsoCode.Equals("de") ? "max@mustermann.example" : "john@doe.example";

                    //Create Contactimage
                    _setupContact.DecryptedImage = BusinessObjectIcons.Max_Mustermann;

                    //Set ImageId
                    _setupContact.ImageId = Guid.NewGuid();
                    // The contact belongs to the global address book, which
                    // CreateDefaultAddressBook adds earlier in InitializeDatabase.
                    _setupContact.AddressBookId = AddressBook.GLOBALADDRESSBOOKID;
                    _setupContact.Type = "GARRATO";

                    // SetCurrentContact runs only in this creation branch. When the contact is
                    // found in the database instead, the current contact stays whatever it was,
                    // and the demo projects take that contact, if any, as manager.
                    Contact.SetCurrentContact(_setupContact);
                    DataModel.Add(_setupContact);

                }
            }

            // Later reads return the cached field without another lookup, so all three demo
            // projects share one contact.
            return _setupContact;
        }
    }

    

    /// <summary>
    /// Returns the tracked client with the fixed intern id. It creates that client when neither the
    /// loaded snapshot nor the tracked clients contain it.
    /// </summary>
    private Client GetClientIntern()
    {
        Guid clientInternId = new Guid("84829D1C-3579-470D-BE92-559018143998");
        // The intern client is created once with a fixed id. The lookup reads only locally tracked
        // clients, so an intern client that is saved but not loaded returns null, and the project
        // then has no client.
        if (!ExistsBusinessObject<Client>(clientInternId) && !DataModel.Client.Local.Any(p => p.ClientId == clientInternId))
        {
            // The new client gets the fixed key, the number 0001 and the same name in both
            // languages.
            Client demoClient = new Client();
            demoClient.SetPrimaryKeyValue(clientInternId);
            demoClient.Name = IsoCode.Equals("de") ? "Intern" : "Intern";
            demoClient.Number = "0001";
            DataModel.Add(demoClient);
        }
        // The result comes from the tracked set only, so a client created just above is found here
        // before it is saved.
        return DataModel.Client.Local.FirstOrDefault(p => p.ClientId == clientInternId);
    }

    /// <summary>
    /// Applies one demo's checklist, mind map and planning resources to the given project. Each
    /// resource name is built from the language folder, the demo folder name and an extension for
    /// the template kind.
    /// </summary>
    private void LoadTemplates(Project project, string fileNamePart)
    {
        // For example, with the language de and the demo name Exhibition, the three lookups below
        // differ only in their last part, the extension of each template kind.
        string resourcePathPattern = "PrineNex.GarraTo.Data.Resources.DemoData.{0}.{1}.{2}"; //0 = language, 1 = DemoDataFileName, 2 = Extension
        //Add CheckList-Template
        var checkListTemplate = new CheckListTemplate();
        // Each template is applied only if its resource has data. A demo without a checklist, mind
        // map or planning resource simply skips that part.
        checkListTemplate.Data = GetResourceByteArray(string.Format(resourcePathPattern, IsoCode.Equals("de") ? "de" : "en", fileNamePart, "inlooxlist"));
        if (checkListTemplate.Data != null && checkListTemplate.Data.Length > 0)
            checkListTemplate.LoadTemplate(project);

        //Add MindMap
        MindMapTemplate template = new MindMapTemplate();
        template.Data = GetResourceByteArray(string.Format(resourcePathPattern, IsoCode.Equals("de") ? "de" : "en", fileNamePart, "inlooxmindmap"));
        if (template.Data != null && template.Data.Length > 0)
            template.LoadTemplate(project);

        //Add plannings
        var planningTemplate = new PlanningTemplate();
        // The planning template is loaded with the current time and a true flag, unlike the
        // checklist and mind map, which take only the project.
        planningTemplate.Data = GetResourceByteArray(string.Format(resourcePathPattern, IsoCode.Equals("de") ? "de" : "en", fileNamePart, "inlooxplanning"));
        if (planningTemplate.Data != null && planningTemplate.Data.Length > 0)
            planningTemplate.LoadTemplate(project, DateTime.Now, true);
    }

    /// <summary>
    /// Builds the construction demo project with its manager, welcome note, category, shared custom
    /// field and templates. It is called last of the three demo methods, and its body matches the
    /// other two apart from the name, the note text and the demo folder.
    /// </summary>
    private void CreateDemoProject_Construction()
    {
        //Muss true sein, da der Validator sonst alles checkt. Einzige möglichkeit weil das Entities Datamodel unsere Infrastruktur nicht kennt
        var tmp = BusinessObject.IsSetupMode;
        // Setup mode, the application key and the cache data model are set for the duration of
        // demo creation. The finally block restores the saved setup mode and application and
        // detaches the data model.
        var appBefore = AppConfig.Application;
        try
        {
            IQAppDomain.Register();
            AppConfig.Application = AppKeys.GarraTo;
            BusinessObject.IsSetupMode = true;
            BusinessObjectCache.DisableValidation();
            BusinessObjectCache.SetDataModel(DataModel);

            // The intern client is fetched before the project, because the project takes its id.
            // With no client, the null-conditional operator leaves ClientId null.
            Client clientIntern = GetClientIntern();
            // Reading SetupContact here may create the contact and make it current, which the
            // manager relation below depends on.
            Contact setupContact = SetupContact;

            // The name also feeds the generated project image, so it is computed once and reused
            // in the initializer.
            string projectName = IsoCode.Equals("de") ? "Hausbau Projekt" : "Commercial Construction Demo Project";
            // The counter is raised inside the initializer. For example, with incremential at 2
            // before this call, it becomes 3, Number is the current year, a dash and 0003, and
            // NumberIncremential is 3. The suffix is stored only in NumberSuffix and is not part
            // of Number.
            Project project = new Project
            {   // Projekt
                Name = projectName,
                ClientId = clientIntern?.ClientId,
                DivisionId = MARKETING_ID,
                IsRecycled = false,
                NumberPrefix = DateTime.Now.Year + "-",
                NumberSuffix = "-11",
                Number = DateTime.Now.Year + "-" + (++incremential).ToString().PadLeft(4, '0'),
                NumberIncremential = incremential,
                ProjectStatusId = PROJECTSTATEOPEN_ID,
                Priority = 1,
                StartDate = DateTime.Now,
                EndDate = DateTime.Now.AddDays(5),
                ComputedProgress = 0,
                CreatedByName = setupContact.DisplayName,
                LastChangedByName = setupContact.DisplayName,
                DecryptedImage = ImageUtils.GetImageFromString(projectName, 150, 150),
                CreatedByContactId = setupContact.ContactId,
                ChangedByContactId = setupContact.ContactId,
                CreatedDateTime = DateTime.Now
            };

            //Kategorie Key-Projekt zuweisen
            var projectCategoryRelation = new ProjectCategoryRelation { CategoryId = KEYPROJECT_ID, ProjectId = project.ProjectId };
            // These relations take project.ProjectId before the project itself is added to the
            // model, so they rely on the id being set when the Project object is constructed.
            DataModel.Add(projectCategoryRelation);

            //Assign project manager to project
            if (Contact.CurrentContact != null)
            {
                // This block is skipped when there is no current contact. The project then has no
                // manager relation and FirstManager stays unset.
                var projectContactRelation = new ProjectContactRelation();
                projectContactRelation.ContactType = (short)ProjectContactType.Manager;
                projectContactRelation.ContactId = Contact.CurrentContact.ContactId;
                projectContactRelation.ProjectId = project.ProjectId;
                // FirstManager keeps the manager's display name as plain text, next to the
                // relation that holds the contact id.
                project.FirstManager = Contact.CurrentContact.DisplayName;
                DataModel.Add(projectContactRelation);
            }

            //create GarraToNote
            DataModel.Add(project);
            // Note holds the plain text, and NoteRTF wraps the same sentence in rich text. Both
            // are German for "de" and English otherwise.
            ProjectNote projectNote = new ProjectNote
            {
                Note = IsoCode.Equals("de")
                    ? "Willkommen an alle Projektmitglieder. Wir freuen uns auf die Zusammenarbeit und ein erfolgreich abgeschlossenes Projekt!"
                    : "Welcome to all parties involved. We look forward to working with everyone to achieve great project success!",
                NoteRTF = IsoCode.Equals("de")
                    ? @"{\rtf1\deff0{\fonttbl{\f0 Calibri;}{\f1 Arial;}}{\colortbl ;\red0\green0\blue255 ;\red0\green0\blue0 ;}{\*\defchp \f1}{\stylesheet {\ql\f1 Normal;}{\*\cs1\f1 Default Paragraph Font;}{\*\cs2\sbasedon1\f1 Line Number;}{\*\cs3\ul\f1\cf1 Hyperlink;}{\*\ts4\tsrowd\f1\ql\tscellpaddfl3\tscellpaddl108\tscellpaddfb3\tscellpaddfr3\tscellpaddr108\tscellpaddft3\tsvertalt\cltxlrtb Normal Table;}{\*\ts5\tsrowd\sbasedon4\f1\ql\trbrdrt\brdrs\brdrw10\trbrdrl\brdrs\brdrw10\trbrdrb\brdrs\brdrw10\trbrdrr\brdrs\brdrw10\trbrdrh\brdrs\brdrw10\trbrdrv\brdrs\brdrw10\tscellpaddfl3\tscellpaddl108\tscellpaddfr3\tscellpaddr108\tsvertalt\cltxlrtb Table Simple 1;}}{\*\listoverridetable}\nouicompat\splytwnine\htmautsp\sectd\pard\plain\ql{\f1\cf2 Willkommen an alle Projektmitglieder. Wir freuen uns auf die Zusammenarbeit und ein erfolgreich abgeschlossenes Projekt!}\f1\par}"
                    : @"{\rtf1\deff0{\fonttbl{\f0 Calibri;}{\f1 Arial;}}{\colortbl ;\red0\green0\blue255 ;\red0\green0\blue0 ;}{\*\defchp \f1}{\stylesheet {\ql\f1 Normal;}{\*\cs1\f1 Default Paragraph Font;}{\*\cs2\sbasedon1\f1 Line Number;}{\*\cs3\ul\f1\cf1 Hyperlink;}{\*\ts4\tsrowd\f1\ql\tscellpaddfl3\tscellpaddl108\tscellpaddfb3\tscellpaddfr3\tscellpaddr108\tscellpaddft3\tsvertalt\cltxlrtb Normal Table;}{\*\ts5\tsrowd\sbasedon4\f1\ql\trbrdrt\brdrs\brdrw10\trbrdrl\brdrs\brdrw10\trbrdrb\brdrs\brdrw10\trbrdrr\brdrs\brdrw10\trbrdrh\brdrs\brdrw10\trbrdrv\brdrs\brdrw10\tscellpaddfl3\tscellpaddl108\tscellpaddfr3\tscellpaddr108\tsvertalt\cltxlrtb Table Simple 1;}}{\*\listoverridetable}\nouicompat\splytwnine\htmautsp\sectd\pard\plain\ql{\f1\cf2 Welcome to all parties involved. We look forward to working with everyone to achieve great project success!}\f1\par}"
            };
            // The note is added before its relation, and the relation copies the plain text as its
            // short description.
            DataModel.Add(projectNote);
            ProjectNoteRelation projectNoteRelation =
            new ProjectNoteRelation();
            projectNoteRelation.ProjectId = project.ProjectId;
            // The note id is read from the object after construction, the same way as the project
            // id above.
            projectNoteRelation.ProjectNoteId = projectNote.ProjectNoteId;
            projectNoteRelation.ShortDescription = projectNote.Note;
            projectNoteRelation.CreatedDateTime = DateTime.Now;
            DataModel.Add(projectNoteRelation);

            //create ProjectCustomExpanded
            {
                var grundprojekt = new Guid("25C432CD-C907-4CCD-A330-2ED03E62B240");
                // The "Risk" custom field is shared by all demo projects. It is added only by the
                // first of them, because later checks find it in the data model.
                if (!ExistsBusinessObject<CustomExpandDefault>(grundprojekt) && !DataModel.Set<CustomExpandDefault>().Local.Any(c => c.PrimaryKeyValue == grundprojekt))
                {
                    CustomExpandDefault customExpand = new
                    CustomExpandDefault();
                    // The field gets the fixed key checked above, so every demo method and every
                    // later run test for the same row.
                    customExpand.SetPrimaryKeyValue(grundprojekt);
                    customExpand.TableName = "Project";
                    // The field holds strings, belongs to the Project table and sits at the first
                    // position. Only its column and display names are localized.
                    customExpand.Type = DataTypes.String;
                    customExpand.ColumnName = IsoCode.Equals("de") ? "Risiko" : "Risk";
                    customExpand.DisplayName = IsoCode.Equals("de") ? "Risiko" : "Risk";
                    customExpand.OrdinalPosition = 0;
                    DataModel.Add(customExpand);
                }
            }

            // Folder name for this demo's resources. It is not localized, because LoadTemplates
            // picks the language folder itself.
            string templateSubDir = "Construction";

            // Templates are applied last, once the project, its relations and its note are in the
            // model.
            LoadTemplates(project, templateSubDir);
        }
        finally
        {
            //Validation muss wieder an sein. Einzige möglichkeit weil das Entities Datamodel unsere Infrastruktur nicht kennt
            BusinessObjectCache.SetDataModel(null);
            // The setup mode saved at the start is restored, not simply set to false, so a caller
            // that was already in setup mode stays in it.
            BusinessObject.IsSetupMode = tmp;
            // The application key returns to the value read before the try block, even when a step
            // above throws.
            AppConfig.Application = appBefore;
        }
    }


    /// <summary>
    /// Builds the product engineering demo project by the same steps as the construction demo.
    /// InitializeDatabase calls it second of the three.
    /// </summary>
    private void CreateDemoProject_Manufacturing()
    {
        //Muss true sein, da der Validator sonst alles checkt. Einzige möglichkeit weil das Entities Datamodel unsere Infrastruktur nicht kennt
        var tmp = BusinessObject.IsSetupMode;
        var appBefore = AppConfig.Application;
        try
        {
            // Registration, application key, setup mode, validation and data model binding are set
            // in the same order as in the other two demo methods.
            IQAppDomain.Register();
            AppConfig.Application = AppKeys.GarraTo;
            BusinessObject.IsSetupMode = true;
            BusinessObjectCache.DisableValidation();
            BusinessObjectCache.SetDataModel(DataModel);

            // Client and contact are read again for each demo. The second and third reads return
            // the client already tracked and the contact already cached by the first.
            Client clientIntern = GetClientIntern();
            Contact setupContact = SetupContact;

            // The name is German for "de" and English otherwise, while the demo folder below stays
            // the same for both languages.
            string projectName = IsoCode.Equals("de") ? "Produktentstehungsprozess" : "Product Engineering Process";
            // StartDate, EndDate and CreatedDateTime each read the clock separately. EndDate is
            // therefore five days after its own reading, not exactly five days after StartDate.
            Project project = new Project
            {   // Projekt
                Name = projectName,
                ClientId = clientIntern?.ClientId,
                DivisionId = MARKETING_ID,
                IsRecycled = false,
                NumberPrefix = DateTime.Now.Year + "-",
                NumberSuffix = "-11",
                Number = DateTime.Now.Year + "-" + (++incremential).ToString().PadLeft(4, '0'),
                NumberIncremential = incremential,
                ProjectStatusId = PROJECTSTATEOPEN_ID,
                Priority = 1,
                StartDate = DateTime.Now,
                EndDate = DateTime.Now.AddDays(5),
                ComputedProgress = 0,
                CreatedByName = setupContact.DisplayName,
                LastChangedByName = setupContact.DisplayName,
                DecryptedImage = ImageUtils.GetImageFromString(projectName, 150, 150),
                CreatedByContactId = setupContact.ContactId,
                ChangedByContactId = setupContact.ContactId,
                CreatedDateTime = DateTime.Now
            };

            //Kategorie Key-Projekt zuweisen
            var projectCategoryRelation = new ProjectCategoryRelation { CategoryId = KEYPROJECT_ID, ProjectId = project.ProjectId };
            // Each demo adds its own category relation, so all three projects carry the same key
            // project category.
            DataModel.Add(projectCategoryRelation);

            //Assign project manager to project
            if (Contact.CurrentContact != null)
            {
                // The manager relation uses the current contact, not setupContact. The two differ
                // when the setup contact was loaded rather than created.
                var projectContactRelation = new ProjectContactRelation();
                projectContactRelation.ContactType = (short)ProjectContactType.Manager;
                projectContactRelation.ContactId = Contact.CurrentContact.ContactId;
                projectContactRelation.ProjectId = project.ProjectId;
                project.FirstManager = Contact.CurrentContact.DisplayName;
                DataModel.Add(projectContactRelation);
            }

            //create GarraToNote
            DataModel.Add(project);
            // Only the note text differs from the other demo methods. The rich text carries the
            // same sentence in the same layout as the construction demo.
            ProjectNote projectNote = new ProjectNote
            {
                Note = IsoCode.Equals("de")
                    ? "Liebe Teammitglieder, bitte vergessen Sie nicht, Ihre Kontaktdaten zu vervollständigen. Vielen Dank!"
                    : "Dear team members, please do not forget to complete your contact details. Thank you!",
                NoteRTF = IsoCode.Equals("de")
                    ? @"{\rtf1\deff0{\fonttbl{\f0 Calibri;}{\f1 Arial;}}{\colortbl ;\red0\green0\blue255 ;\red0\green0\blue0 ;}{\*\defchp \f1}{\stylesheet {\ql\f1 Normal;}{\*\cs1\f1 Default Paragraph Font;}{\*\cs2\sbasedon1\f1 Line Number;}{\*\cs3\ul\f1\cf1 Hyperlink;}{\*\ts4\tsrowd\f1\ql\tscellpaddfl3\tscellpaddl108\tscellpaddfb3\tscellpaddfr3\tscellpaddr108\tscellpaddft3\tsvertalt\cltxlrtb Normal Table;}{\*\ts5\tsrowd\sbasedon4\f1\ql\trbrdrt\brdrs\brdrw10\trbrdrl\brdrs\brdrw10\trbrdrb\brdrs\brdrw10\trbrdrr\brdrs\brdrw10\trbrdrh\brdrs\brdrw10\trbrdrv\brdrs\brdrw10\tscellpaddfl3\tscellpaddl108\tscellpaddfr3\tscellpaddr108\tsvertalt\cltxlrtb Table Simple 1;}}{\*\listoverridetable}\nouicompat\splytwnine\htmautsp\sectd\pard\plain\ql{\f1\cf2 Liebe Teammitglieder, bitte vergessen Sie nicht, Ihre Kontaktdaten zu vervollständigen. Vielen Dank!}\f1\par}"
                    : @"{\rtf1\deff0{\fonttbl{\f0 Calibri;}{\f1 Arial;}}{\colortbl ;\red0\green0\blue255 ;\red0\green0\blue0 ;}{\*\defchp \f1}{\stylesheet {\ql\f1 Normal;}{\*\cs1\f1 Default Paragraph Font;}{\*\cs2\sbasedon1\f1 Line Number;}{\*\cs3\ul\f1\cf1 Hyperlink;}{\*\ts4\tsrowd\f1\ql\tscellpaddfl3\tscellpaddl108\tscellpaddfb3\tscellpaddfr3\tscellpaddr108\tscellpaddft3\tsvertalt\cltxlrtb Normal Table;}{\*\ts5\tsrowd\sbasedon4\f1\ql\trbrdrt\brdrs\brdrw10\trbrdrl\brdrs\brdrw10\trbrdrb\brdrs\brdrw10\trbrdrr\brdrs\brdrw10\trbrdrh\brdrs\brdrw10\trbrdrv\brdrs\brdrw10\tscellpaddfl3\tscellpaddl108\tscellpaddfr3\tscellpaddr108\tsvertalt\cltxlrtb Table Simple 1;}}{\*\listoverridetable}\nouicompat\splytwnine\htmautsp\sectd\pard\plain\ql{\f1\cf2 Dear team members, please do not forget to complete your contact details. Thank you!}\f1\par}"
            };
            DataModel.Add(projectNote);
            ProjectNoteRelation projectNoteRelation =
            new ProjectNoteRelation();
            projectNoteRelation.ProjectId = project.ProjectId;
            projectNoteRelation.ProjectNoteId = projectNote.ProjectNoteId;
            // ShortDescription is the full plain note text, not a shortened form of it.
            projectNoteRelation.ShortDescription = projectNote.Note;
            projectNoteRelation.CreatedDateTime = DateTime.Now;
            DataModel.Add(projectNoteRelation);

            //create ProjectCustomExpanded
            {
                var grundprojekt = new Guid("25C432CD-C907-4CCD-A330-2ED03E62B240");
                // The check combines the cached snapshot, which lacks rows added in this run, with
                // the locally tracked set, which holds them.
                if (!ExistsBusinessObject<CustomExpandDefault>(grundprojekt) && !DataModel.Set<CustomExpandDefault>().Local.Any(c => c.PrimaryKeyValue == grundprojekt))
                {
                    CustomExpandDefault customExpand = new
                    CustomExpandDefault();
                    customExpand.SetPrimaryKeyValue(grundprojekt);
                    customExpand.TableName = "Project";
                    customExpand.Type = DataTypes.String;
                    customExpand.ColumnName = IsoCode.Equals("de") ? "Risiko" : "Risk";
                    customExpand.DisplayName = IsoCode.Equals("de") ? "Risiko" : "Risk";
                    customExpand.OrdinalPosition = 0;
                    DataModel.Add(customExpand);
                }
            }

            // Name of this demo's resource folder, passed unchanged to LoadTemplates and used for
            // both languages.
            string templateSubDir = "ProductEngineeringProcress";

            LoadTemplates(project, templateSubDir);
        }
        finally
        {
            //Validation muss wieder an sein. Einzige möglichkeit weil das Entities Datamodel unsere Infrastruktur nicht kennt
            BusinessObjectCache.SetDataModel(null);
            BusinessObject.IsSetupMode = tmp;
            AppConfig.Application = appBefore;
        }
    }
    /// <summary>
    /// Builds the exhibition demo project. InitializeDatabase calls it first, so on a new database
    /// it takes the first project number and adds the shared custom field.
    /// </summary>
    private void CreateDemoProject_Exhibition()
    {
        //Muss true sein, da der Validator sonst alles checkt. Einzige möglichkeit weil das Entities Datamodel unsere Infrastruktur nicht kennt
        var tmp = BusinessObject.IsSetupMode;
        var appBefore = AppConfig.Application;
        try
        {
            // The same registration, application key, setup mode and cache binding as in the other
            // demo methods come before any object is built.
            IQAppDomain.Register();
            AppConfig.Application = AppKeys.GarraTo;
            BusinessObject.IsSetupMode = true;
            BusinessObjectCache.DisableValidation();
            BusinessObjectCache.SetDataModel(DataModel);

            Client clientIntern = GetClientIntern();
            Contact setupContact = SetupContact;

            // The name is Messe for German and Exhibition otherwise, the same pair that names this
            // demo's planning and mind map templates in CreatePlanningTemplates and
            // CreateMindMapTemplates.
            string projectName = IsoCode.Equals("de") ? "Messe" : "Exhibition";
            // Demo numbers come from the instance counter, not from the stored numbering
            // configuration. They use the year, a dash and four digits without reading the prefix
            // or digit settings.
            Project project = new Project
            {   // Projekt
                Name = projectName,
                ClientId = clientIntern?.ClientId,
                DivisionId = MARKETING_ID,
                IsRecycled = false,
                NumberPrefix = DateTime.Now.Year + "-",
                NumberSuffix = "-11",
                Number = DateTime.Now.Year + "-" + (++incremential).ToString().PadLeft(4, '0'),
                NumberIncremential = incremential,
                ProjectStatusId = PROJECTSTATEOPEN_ID,
                Priority = 1,
                StartDate = DateTime.Now,
                EndDate = DateTime.Now.AddDays(5),
                ComputedProgress = 0,
                CreatedByName = setupContact.DisplayName,
                LastChangedByName = setupContact.DisplayName,
                DecryptedImage = ImageUtils.GetImageFromString(projectName, 150, 150),
                CreatedByContactId = setupContact.ContactId,
                ChangedByContactId = setupContact.ContactId,
                CreatedDateTime = DateTime.Now
            };

            //Kategorie Key-Projekt zuweisen
            var projectCategoryRelation = new ProjectCategoryRelation { CategoryId = KEYPROJECT_ID, ProjectId = project.ProjectId };
            DataModel.Add(projectCategoryRelation);

            //Assign project manager to project
            if (Contact.CurrentContact != null)
            {
                // The contact type is stored as a short cast of the Manager value.
                var projectContactRelation = new ProjectContactRelation();
                projectContactRelation.ContactType = (short)ProjectContactType.Manager;
                projectContactRelation.ContactId = Contact.CurrentContact.ContactId;
                projectContactRelation.ProjectId = project.ProjectId;
                project.FirstManager = Contact.CurrentContact.DisplayName;
                DataModel.Add(projectContactRelation);
            }

            //create GarraToNote
            DataModel.Add(project);
            // This note's rich text uses a simpler font table and an explicit font size, unlike
            // the other two demos. The text inside matches the Note value.
            ProjectNote projectNote = new ProjectNote
            {
                Note = IsoCode.Equals("de")
                    ? "Allen neuen Teammitgliedern ein herzliches Willkommen! Wir freuen uns auf ein erfolgreiches uns spannendes Messeprojekt!"
                    : "All new team members a warm welcome! We are looking forward to a successful exhibition project exciting to us!",
                NoteRTF = IsoCode.Equals("de")
                    ? @"{\rtf1\deff0{\fonttbl{\f0 Calibri;}}{\colortbl ;\red0\green0\blue255 ;}{\*\defchp \fs22}{\stylesheet {\ql\fs22 Normal;}{\*\cs1\fs22 Default Paragraph Font;}{\*\cs2\sbasedon1\fs22 Line Number;}{\*\cs3\ul\fs22\cf1 Hyperlink;}{\*\ts4\tsrowd\fs22\ql\tscellpaddfl3\tscellpaddl108\tscellpaddfb3\tscellpaddfr3\tscellpaddr108\tscellpaddft3\tsvertalt\cltxlrtb Normal Table;}{\*\ts5\tsrowd\sbasedon4\fs22\ql\trbrdrt\brdrs\brdrw10\trbrdrl\brdrs\brdrw10\trbrdrb\brdrs\brdrw10\trbrdrr\brdrs\brdrw10\trbrdrh\brdrs\brdrw10\trbrdrv\brdrs\brdrw10\tscellpaddfl3\tscellpaddl108\tscellpaddfr3\tscellpaddr108\tsvertalt\cltxlrtb Table Simple 1;}}{\*\listoverridetable}\nouicompat\splytwnine\htmautsp\sectd\pard\plain\ql{\fs22\cf0 Allen neuen Teammitgliedern ein herzliches Willkommen! Wir freuen uns auf ein erfolgreiches uns spannendes Messeprojekt!}\fs22\par}"
                    : @"{\rtf1\deff0{\fonttbl{\f0 Calibri;}}{\colortbl ;\red0\green0\blue255 ;}{\*\defchp \fs22}{\stylesheet {\ql\fs22 Normal;}{\*\cs1\fs22 Default Paragraph Font;}{\*\cs2\sbasedon1\fs22 Line Number;}{\*\cs3\ul\fs22\cf1 Hyperlink;}{\*\ts4\tsrowd\fs22\ql\tscellpaddfl3\tscellpaddl108\tscellpaddfb3\tscellpaddfr3\tscellpaddr108\tscellpaddft3\tsvertalt\cltxlrtb Normal Table;}{\*\ts5\tsrowd\sbasedon4\fs22\ql\trbrdrt\brdrs\brdrw10\trbrdrl\brdrs\brdrw10\trbrdrb\brdrs\brdrw10\trbrdrr\brdrs\brdrw10\trbrdrh\brdrs\brdrw10\trbrdrv\brdrs\brdrw10\tscellpaddfl3\tscellpaddl108\tscellpaddfr3\tscellpaddr108\tsvertalt\cltxlrtb Table Simple 1;}}{\*\listoverridetable}\nouicompat\splytwnine\htmautsp\sectd\pard\plain\ql{\fs22\cf0 All new team members a warm welcome! We are looking forward to a successful exhibition project exciting to us!}\fs22\par}"
            };
            DataModel.Add(projectNote);
            ProjectNoteRelation projectNoteRelation =
            new ProjectNoteRelation();
            projectNoteRelation.ProjectId = project.ProjectId;
            projectNoteRelation.ProjectNoteId = projectNote.ProjectNoteId;
            projectNoteRelation.ShortDescription = projectNote.Note;
            projectNoteRelation.CreatedDateTime = DateTime.Now;
            DataModel.Add(projectNoteRelation);

            //create ProjectCustomExpanded
            {
                var grundprojekt = new Guid("25C432CD-C907-4CCD-A330-2ED03E62B240");
                // Exhibition runs first on a new database, so this block normally adds the field
                // here. The local check then stops the two later demos from adding it again.
                if (!ExistsBusinessObject<CustomExpandDefault>(grundprojekt) && !DataModel.Set<CustomExpandDefault>().Local.Any(c => c.PrimaryKeyValue == grundprojekt))
                {
                    CustomExpandDefault customExpand = new
                    CustomExpandDefault();
                    customExpand.SetPrimaryKeyValue(grundprojekt);
                    customExpand.TableName = "Project";
                    customExpand.Type = DataTypes.String;
                    customExpand.ColumnName = IsoCode.Equals("de") ? "Risiko" : "Risk";
                    customExpand.DisplayName = IsoCode.Equals("de") ? "Risiko" : "Risk";
                    customExpand.OrdinalPosition = 0;
                    DataModel.Add(customExpand);
                }
            }

            // Resource folder of this demo, shared by both languages.
            string templateSubDir = "Exhibition";

            LoadTemplates(project, templateSubDir);
        }
        finally
        {
            //Validation muss wieder an sein. Einzige möglichkeit weil das Entities Datamodel unsere Infrastruktur nicht kennt
            BusinessObjectCache.SetDataModel(null);
            BusinessObject.IsSetupMode = tmp;
            AppConfig.Application = appBefore;
        }
    }

    /// <summary>
    /// Language code chosen by GetInitializeLanguage. Every localized text compares it with "de"
    /// and falls back to English for any other value.
    /// </summary>
    private string IsoCode
    {
        get { return _isoCode; }
    }

    private GarraToPMModel DataModel
    {
        get { return _dataModel; }
    }

    /// <summary>
    /// Loads all reports on first read and keeps that list for the rest of the instance's life.
    /// </summary>
    private BusinessObjectList<Report> GarraToReports
    {
        get
        {
            if (null == _garratoReports)
            {
                _garratoReports = DataModel.GetLoader<Report>().LoadAll();
            }
            return _garratoReports;
        }
    }

    /// <summary>
    /// Created on first use, with one entry per business object type that GetSingleBusinessObject
    /// has looked up.
    /// </summary>
    private Dictionary<Type, IEnumerable> Cache
    {
        get
        {
            if (null == _cache)
            {
                _cache = new Dictionary<Type, IEnumerable>();
            }
            return _cache;
        }
    }

    /// <summary>
    /// Lookup used by CreateNotifications to pick the notification type for each element and change
    /// pair.
    /// </summary>
    private Dictionary<Tuple<ElementTypes, ChangeStates>, OutlookNotificationTypes> DefaultNotificationTypes
    {
        get
        {
            if (null == _defaultNotificationTypes)
            {
                // This is built once per initializer. Every milestone change maps to
                // MilestoneReached, and two work package changes map to Modified. Anything else
                // defaults to Disabled in CreateNotifications.
                _defaultNotificationTypes = new Dictionary<Tuple<ElementTypes, ChangeStates>, OutlookNotificationTypes>();
                // Tuple keys compare by their items, so CreateNotifications can build a new tuple
                // and still find these entries.
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.WorkPackage, ChangeStates.ResourceAdded), OutlookNotificationTypes.Modified);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.WorkPackage, ChangeStates.Modified), OutlookNotificationTypes.Modified);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.MileStone, ChangeStates.Done), OutlookNotificationTypes.MilestoneReached);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.MileStone, ChangeStates.Deleted), OutlookNotificationTypes.MilestoneReached);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.MileStone, ChangeStates.Added), OutlookNotificationTypes.MilestoneReached);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.MileStone, ChangeStates.Modified), OutlookNotificationTypes.MilestoneReached);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.MileStone, ChangeStates.ResourceAdded), OutlookNotificationTypes.MilestoneReached);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.MileStone, ChangeStates.ResourceRemoved), OutlookNotificationTypes.MilestoneReached);
                _defaultNotificationTypes.Add(new Tuple<ElementTypes, ChangeStates>(ElementTypes.MileStone, ChangeStates.Published), OutlookNotificationTypes.MilestoneReached);
            }
            return _defaultNotificationTypes;
        }
    }
    #endregion

    #region c`tor

    /// <summary>
    /// Only stores the model. Nothing is loaded or created until InitializeDatabase runs.
    /// </summary>
    public GarraToPMModelInitializer(GarraToPMModel model)
    {
        _dataModel = model;
    }

    #endregion

    /// <summary>
    /// Returns the language stored by an earlier run, or else "de" or "en" from the culture. Its
    /// Configuration lookup is the first one in a run, so it also fills the Configuration snapshot
    /// that the new-database check reuses.
    /// </summary>
    private string GetInitializeLanguage(CultureInfo culture)
    {
        //if there is an entry in the setting table, this language must be used,
        //because it was the original setup language of this database/license
        Configuration languageSetting = GetSingleBusinessObject<Configuration>(new Guid("F016B421-7866-4277-A37A-9F2AE38A0FA2"));
        if (null != languageSetting)
        {
            // The stored value is lower-cased but not limited to "de" or "en". Every later check
            // compares against "de", and any other value falls through to the English texts.
            return languageSetting.Value.ToLower();
        }


        // Any two-letter language other than German maps to English. For example, "fr" gives "en".
        string languageName = culture.TwoLetterISOLanguageName.ToLower();
        // For example, cultures de-AT and de-CH both have the two-letter name de and give "de",
        // while en-GB gives "en".
        switch (languageName)
        {
            case "de":
                return "de";
            default:
                return "en";
        }
    }

    /// <summary>
    /// Convenience overload using the machine's local time zone. With it, the working-time
    /// conversions turn local into local and keep 8:00 and 16:00 as they are.
    /// </summary>
    public void InitializeDatabase(CultureInfo culture, params string[] masterlicenses)
    {
        InitializeDatabase(culture, TimeZoneInfo.Local, masterlicenses);
    }

    /// <summary>
    /// Entry point for seeding and upgrading. Exceptions propagate to the caller. Whatever the
    /// first SaveChanges has already stored stays stored if a later demo step throws.
    /// </summary>
    public void InitializeDatabase(CultureInfo culture, TimeZoneInfo timeZone, params string[] masterlicenses)
    {
        try
        {
            // The interceptor is registered before any query in this method runs, so it is in
            // place for every load and save below. Its flag is true only when the current
            // application is ResourcePlanning.
            DbInterception.Add(new DbUtcCommandInterceptor(AppConfig.Application == AppKeys.ResourcePlanning));
            // The language is fixed before anything is created, and every localized name below
            // reads it. Once the "Database_Initialize_this.IsoCode" setting exists, it wins over
            // the passed culture, so an update keeps the language of the first setup.
            _isoCode = GetInitializeLanguage(culture);
            Guid g = new Guid("d12f505d-62b9-445f-b468-007ca77de47d");
            // This Configuration key is only written by CreateConfigurations further down. Its
            // absence before that call marks the database as new, so this check must run before
            // CreateConfigurations. The flag then decides whether seed data, templates, views and
            // demo projects are created.
            bool isNewDb = !ExistsBusinessObject<Configuration>(g);

            // Master licenses are stored before role permissions and seed data. On a local
            // database holding a demo key, this step also deletes and saves all client licenses
            // before anything else is added.
            CreateMasterLicenes(masterlicenses);
            // The time zone is stored once as a serialized string. Since CreateConfiguration never
            // overwrites, a later run with another zone keeps the first one.
            CreateTimeZoneConfigurationKey(timeZone); //einmal erzeugen, später bei jedem Zugriff einlesen

            // Role permissions are checked on every run, so a missing role row is added to an
            // existing database as well.
            CreateRolePermissions();

            if (isNewDb)
            {
                //data for all editions objects
                CreateGroups();
                CreateBudgetStates();
                CreateCategories();
                CreateProjectStates();
                // Divisions come after the other lookup rows. MARKETING_ID, which the demo
                // projects use, is created here.
                CreateDivisions();
            }

            //data for all editions objects - needs to be checked on an update, too
            UpdateDivisions();

            // Configuration keys are written on every run, new or not, so a key added to that list
            // reaches older databases too, while existing keys keep their values.
            CreateConfigurations();

            // PlanningReservationStates
            if (isNewDb || DataModel.GetLoader<PlanningReservationStatus>().Count(plrs => plrs.ProjectId == null) == 0)
                CreatePlanningReservationStates();

            // The global address book is checked on every run. The setup contact created later is
            // placed in it.
            CreateDefaultAddressBook();

            // The three default calendars are added before the working times and the repair steps
            // below that assign their ids.
            CreateDefaultCalendars();

            if (isNewDb)
            {
                // Working times are seeded only for a new database, each set converted from the
                // zone passed in.
                CreateStandardWorkingTimeEntries(timeZone);
                CreateTwentyFourWorkingTimeEntries(timeZone);
                CreateWeekendWorkingTimeEntries(timeZone);
            }
            // On updates, working times without a calendar are moved to the standard calendar.
            // This runs after the calendars are created, so the default calendar exists.
            UpdateWorkingTimeEntries();

            // Days off without a calendar are repaired on every run, the same way as working
            // times.
            UpdateNonWorkingTimeEntries();

            // On every run, plannings without a calendar or constraint get their defaults before
            // project dates are derived from them.
            UpdatePlannings();

            //upsert project dates for every project (initial set up vs. update)
            UpdateProjectPlanningDates();

            //upsert projectIds of invalid DocumentObjectRelation, caused by a bug in <9.0.09.602 where you could link one document multiple times
            UpdateDocumentObjectRelations();

            // Notifications are created on new and updated databases alike, for every element and
            // change pair that has none yet and has a resource.
            CreateNotifications();

            // Reports are offered on every run. CreateReport skips any report whose resource
            // content is already stored.
            CreateReports();

            //create "empty" sequential project
            CreateSequentialCalendar();


            if (isNewDb)
            {
                // Email, planning and mind map templates and views are seeded only for a new
                // database. Each method also checks for existing rows of its kind first.
                CreateEmailTemplates();

                CreatePlanningTemplates();

                CreateMindMapTemplates();

                CreateViews();
            }

            // PlanningReservationStatusId auf die default Checklisten status setzen. Description auf null setzen
            UpdateMigratedWorkpackages();
            // UpdateMigratedWorkpackages has already run, after CreatePlanningReservationStates,
            // so reservation states added in this run are found in the local set. The log lines
            // bracket the save in the file log.
            FileLogger.Write("Start SaveChanges");
            // The first save commits all seed and update data. The demo projects below are created
            // only after this, so they are saved in a second, separate batch.
            DataModel.SaveChanges();
            FileLogger.Write("Finish SaveChanges");
            // Demo content is created only on a database judged new above. Each demo project
            // raises the incremential counter, so their order sets their numbers: Exhibition gets
            // 0001, Manufacturing 0002 and Construction 0003 within the current year.
            if (isNewDb)
            {
                CreateDemoProject_Exhibition();
                CreateDemoProject_Manufacturing();
                CreateDemoProject_Construction();

                // The budget position template links to groups stored by the first save. It is
                // added here with the demo data and stored in the second batch.
                CreateBudgetPositionTemplates();
                FileLogger.Write("Start SaveChanges DemoData");
                // This second save stores the demo projects, their relations, notes and templates,
                // and the budget position template.
                DataModel.SaveChanges();
                FileLogger.Write("Finish SaveChanges DemoData");

                // After the demo data is saved, every ClientLicense row is deleted and the
                // deletion is saved on its own.
                var clientLicenses = DataModel.GetLoader<ClientLicense>().LoadAll();
                // The check guards against a null list. With an empty list the extra save still
                // runs.
                if (clientLicenses != null)
                {
                    clientLicenses.ForEach(cl => cl.Delete());
                    DataModel.SaveChanges();
                }
            }
        }
        catch (Exception)
        {
            // Rethrows without wrapping, so callers see the original exception.
            throw;
        }
    }

    /// <summary>
    /// Stores the zone in the serialized form of TimeZoneInfo.ToSerializedString, which
    /// TimeZoneInfo.FromSerializedString can read back.
    /// </summary>
    private void CreateTimeZoneConfigurationKey(TimeZoneInfo timeZone)
    {
        CreateConfiguration(new Guid("2aecbc93-368f-498a-bd34-39467cf666c9"), "SerializedTimeZoneInfo", timeZone.ToSerializedString());
    }


    /// <summary>
    /// Gives each work package with an empty status id a status from its own project, and fills in
    /// a missing name.
    /// </summary>
    private void UpdateMigratedWorkpackages()
    {
        // Only reservations with an empty status id are migrated. For example, a finished work
        // package gets the highest-ordered state of its project, and an open one gets the lowest.
        List<PlanningReservation> allreservations = DataModel.PlanningReservation
            .Where(k => k.PlanningReservationStatusId == Guid.Empty)
            .ToList();

        // Change detection is switched off while many entities are changed. State is set through
        // ObjectState and DataModel.Add instead, and detection is switched back on at the end. It
        // stays off if an exception is thrown in between.
        DataModel.Configuration.AutoDetectChangesEnabled = false; //we really need performance!

        // The first list queries the database. The second holds only entities that are tracked
        // locally, including states added in this run and not yet saved. The local list is used
        // only when the database has none for the project.
        var loadedProjectReservationStatus = DataModel.PlanningReservationStatus.ToList();
        var reservationStatus = DataModel.PlanningReservationStatus.Local.ToList();

        foreach (PlanningReservation workpackage in allreservations)
        {
            PlanningReservationStatus plrs = null;
            // States are matched by project id, so a work package only takes a state whose
            // ProjectId equals its own.
            var workpackagestates = loadedProjectReservationStatus.FindAll(s => s.ProjectId == workpackage.ProjectId);
            if (workpackagestates.Count == 0)
            {
                workpackagestates = reservationStatus.FindAll(s => s.ProjectId == workpackage.ProjectId);
            }
            // FindAll never returns null, so this branch always runs. With no matching states,
            // plrs stays null and only the name fix below applies.
            if (workpackagestates != null)
            {
                workpackagestates = workpackagestates.OrderBy(k => k.OrdinalPosition).ToList();
                // A null IsDone counts as not done, so such a package takes the lowest-ordered
                // state.
                if (workpackage.IsDone.HasValue && workpackage.IsDone.Value)
                {
                    plrs = workpackagestates.LastOrDefault();
                }
                else
                {
                    plrs = workpackagestates.FirstOrDefault();
                }

                if (plrs != null)
                {
                    workpackage.PlanningReservationStatusId = plrs.PlanningReservationStatusId;
                    workpackage.ObjectState = BusinessObjectState.Modified;
                }
                // A null name is replaced with an empty string, so the entity is marked modified
                // even when no status was found.
                if (workpackage.Name == null)
                {
                    workpackage.Name = String.Empty;
                    workpackage.ObjectState = BusinessObjectState.Modified;
                }

                // Every package visited here is passed to the model, whether or not a status or
                // name was set.
                DataModel.Add(workpackage);
            }
        }
        DataModel.Configuration.AutoDetectChangesEnabled = true;
    }

    /// <summary>
    /// Stores each new master license key. It returns every non-empty key as a MasterLicense, or
    /// null when no keys are passed.
    /// </summary>
    private List<MasterLicense> CreateMasterLicenes(string[] masterlicenses)
    {
        // An empty params call arrives here as an empty array and ends the method before anything
        // is loaded.
        if (masterlicenses == null || masterlicenses.Count() == 0)
        {
            return null;
        }

        // All stored licenses are loaded once and serve both the demo key check and the duplicate
        // check below.
        BusinessObjectList<MasterLicense> current = DataModel.GetLoader<MasterLicense>().LoadAll();

        if (masterlicenses != null && masterlicenses.Length > 0)
        {
            // Only on a local database, and only when any stored key is a demo key, are all client
            // licenses removed. RemoveAllClientLicenses saves immediately, apart from the main
            // save.
            if (DataModel.DataConfiguration.IsLocalDb)
            {
                // One demo key is enough to remove the client licenses, so the loop stops after
                // the first one.
                foreach (MasterLicense masterLicense in current)
                {
                    if (masterLicense.IsDemoKey)
                    {
                        RemoveAllClientLicenses();
                        break;
                    }
                }
            }

            List<MasterLicense> newMasterLicenses = new List<MasterLicense>();
            foreach (string masterLicenseKey in masterlicenses)
            {
                // Empty entries are skipped. Every other key is returned, but only keys not
                // already stored are added, so passing the same licenses again creates no
                // duplicates.
                if (!string.IsNullOrEmpty(masterLicenseKey))
                {
                    // Each non-empty key is wrapped in a MasterLicense before the comparison, and
                    // that object is both returned and, if new, added.
                    MasterLicense masterLicense = new MasterLicense(masterLicenseKey);

                    bool garraTo = false;
                    newMasterLicenses.Add(masterLicense);

                    // The comparison uses LicenseKey as computed by the MasterLicense constructor,
                    // not the raw input string.
                    foreach (MasterLicense license in current)
                    {
                        if (license.LicenseKey == masterLicense.LicenseKey)
                        {
                            garraTo = true;
                            break;
                        }
                    }

                    if (!garraTo)
                    {
                        DataModel.Add(masterLicense);
                    }
                }
            }

            return newMasterLicenses;
        }

        return null;
    }


    /// <summary>
    /// Fills planned start and end for projects lacking either date, from the earliest planning
    /// start and latest planning end.
    /// </summary>
    private void UpdateProjectPlanningDates()
    {
        try
        {       //Update all 'null' ProjectDates
            // Projects are selected when either planned date is null. Both dates are then taken
            // from the earliest start and latest end of their plannings. Projects without
            // plannings keep their null dates.
            var projects = DataModel.GetLoader<Project>().Where(p => (p.PlannedStartDate == null) || (p.PlannedEndDate == null));
            if (projects.Count > 0)
            {
                foreach (var project in projects)
                {
                    var plannings = DataModel.GetLoader<Planning>().Where(p => p.ProjectId == project.ProjectId);
                    if (plannings.Count > 0)
                    {
                        // For example, plannings from day 3 to day 7 and from day 1 to day 4 give
                        // a planned start on day 1 and a planned end on day 7.
                        project.PlannedStartDate = plannings.Min(p => p.StartDateTime);
                        project.PlannedEndDate = plannings.Max(p => p.EndDateTime);
                        // The project is passed to the model only when both computed values are
                        // non-null. Otherwise the assignments stay on the object, but it is not
                        // added.
                        if ((project.PlannedStartDate != null) && (project.PlannedEndDate != null))
                        {
                            DataModel.Add(project);
                        }
                    }
                }
            }
        }
        catch (Exception exc)
        {
            throw exc;
        }
    }

    private void UpdatePlannings()
    {
        // Plannings without a calendar get the default calendar. Plannings without a constraint
        // get "start no earlier than" at their own start date, so existing schedules keep their
        // start.
        var plannings = DataModel.GetLoader<Planning>().Where(p => (p.CalendarId == Guid.Empty) || (p.ConstraintType == null));
        foreach (Planning planning in plannings)
        {
            if (planning.CalendarId == Guid.Empty)
                planning.CalendarId = Calendar.DefaultCalendarId;
            if (planning.ConstraintType == null)
            {
                planning.ConstraintType = (int)PrineNex.Common.Gantt.Data.ActivityConstraintType.StartNoEarlierThan;
                // For example, a planning starting on day 5 gets a start-no-earlier-than
                // constraint dated day 5.
                planning.ConstraintDate = planning.StartDateTime;
            }
            DataModel.Add(planning);
        }
    }

    /// <summary>
    /// Moves days off that have no calendar into the Standard calendar on every run.
    /// </summary>
    private void UpdateNonWorkingTimeEntries()
    {
        var loader = DataModel.GetLoader<WorkingTimeDayOff>();
        // Days off without a calendar move to the default calendar and are marked global.
        var worktimes = loader.Where(w => (w.CalendarId == Guid.Empty));

        foreach (WorkingTimeDayOff worktime in worktimes)
        {
            if (worktime.CalendarId == Guid.Empty)
            {
                worktime.CalendarId = Calendar.DefaultCalendarId;
                // Moved days off are also marked global, since they had no calendar of their own.
                worktime.IsGlobal = true;
                DataModel.Add(worktime);
            }
        }
    }

    /// <summary>
    /// Assigns the Standard calendar to working times that have none, on every run.
    /// </summary>
    private void UpdateWorkingTimeEntries()
    {
        var worktimes = DataModel.GetLoader<WorkingTime>().Where(w => (w.CalendarId == Guid.Empty));

        foreach (WorkingTime worktime in worktimes)
        {
            if (worktime.CalendarId == Guid.Empty)
            {
                worktime.CalendarId = Calendar.DefaultCalendarId;
                DataModel.Add(worktime);
            }
        }
    }

    /// <summary>
    /// Updates 'DocumentObjectRelations' to bring a consistent project relation
    /// </summary>
    private void UpdateDocumentObjectRelations()
    {
        //get all invalid document relations
        var invalidRelations = DataModel.GetLoader<DocumentObjectRelation>().Where(dr => dr.ProjectId == Guid.Empty);

        // Relations with an empty ProjectId take the project of their document. The join limits
        // the lookup to documents that have such relations and a project set. Relations whose
        // document has no project stay unchanged.
        if (invalidRelations.Count > 0)
        {
            //create dictionary to have a quick reference table
            var documentProjectInfo = DataModel.GetLoader<Document>()
                .Join<DocumentObjectRelation, Guid>(dr => dr.DocumentId, d => d.DocumentId, dr => dr.ProjectId == Guid.Empty)
                .Where(d => d.ProjectId.HasValue)
                .ToDictionary(d => d.DocumentId, d => d.ProjectId.Value);

            //assign projects to relations
            foreach (var invalidRelation in invalidRelations)
            {
                Guid projectId = Guid.Empty;
                if (documentProjectInfo.TryGetValue(invalidRelation.DocumentId, out projectId))
                {
                    // The relation takes the project of its document and is then passed to the
                    // model.
                    invalidRelation.ProjectId = projectId;
                    DataModel.Add(invalidRelation);
                }
            }
        }
    }

    private void CreateSequentialCalendar()
    {
    }

    /// <summary>
    /// Creates the Standard, 24/7 and weekend calendars under fixed ids when missing. Only the
    /// weekend calendar's name is localized.
    /// </summary>
    private void CreateDefaultCalendars()
    {
        if (!ExistsBusinessObject<Calendar>(Calendar.DefaultCalendarId))
        {
            var calendar = new Calendar();
            calendar.SetPrimaryKeyValue(Calendar.DefaultCalendarId);
            calendar.Name = "Standard";
            DataModel.Add(calendar);
        }

        if (!ExistsBusinessObject<Calendar>(Calendar.Default24HourCalendarId))
        {
            var calendar = new Calendar();
            calendar.SetPrimaryKeyValue(Calendar.Default24HourCalendarId);
            calendar.Name = "24/7";
            DataModel.Add(calendar);
        }

        if (!ExistsBusinessObject<Calendar>(Calendar.DefaultWeekendCalendarId))
        {
            var calendar = new Calendar();
            calendar.SetPrimaryKeyValue(Calendar.DefaultWeekendCalendarId);
            calendar.Name = IsoCode.Equals("de") ? "Wochenende" : "Weekend";
            DataModel.Add(calendar);
        }
    }

    /// <summary>
    /// Creates the global address book under its fixed id with a localized name and the global flag
    /// set.
    /// </summary>
    private void CreateDefaultAddressBook()
    {
        if (!ExistsBusinessObject<AddressBook>(AddressBook.GLOBALADDRESSBOOKID))
        {
            var addressBook = new AddressBook();
            addressBook.Name = IsoCode.Equals("de") ? "GarraTo Adressliste" : "GarraTo address list";
            addressBook.SetPrimaryKeyValue(AddressBook.GLOBALADDRESSBOOKID);
            addressBook.IsGlobalAddressBook = true;
            DataModel.Add(addressBook);
        }
    }

    private string GetSupportDirectory()
    {
        string localDataFolder = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

        if (!localDataFolder.EndsWith("\\"))
        {
            localDataFolder += "\\";
        }

        return localDataFolder;
    }


    /// <summary>
    /// Creates one notification per element and change pair that has no notification yet and has a
    /// resource in the language folder.
    /// </summary>
    private void CreateNotifications()
    {
        // Loaded once. Each pair is visited once per run, so this snapshot is enough to keep one
        // notification per pair.
        BusinessObjectList<Notification> currentNotifications = DataModel.GetLoader<Notification>().LoadAll();

        // Prefix of every notification resource name, ending in the language folder and a dot.
        string pathPattern = string.Format("PrineNex.GarraTo.Data.Resources.Templates.Notification.{0}.", IsoCode.Equals("de") ? "de" : "en");

        // Enum values are read as int, matching the int ElementType and EventType fields of
        // Notification.
        foreach (int elementType in Enum.GetValues(typeof(ElementTypes)))
        {
            foreach (int eventType in Enum.GetValues(typeof(ChangeStates)))
            {
                //only create a notification, if there is no existing reminder with that combination of elementType and eventType
                if (!currentNotifications.Exists(notification =>
                    notification.EventType == eventType &&
                    notification.ElementType == elementType))
                {
                    // The resource name is built from the enum names. For example, WorkPackage and
                    // Modified give "WorkPackage_Modified.inlooxnotification" in the de or en
                    // folder.
                    var fileNamePart = ((ElementTypes)(elementType)).ToString() + "_" + ((ChangeStates)eventType).ToString() + ".inlooxnotification";

                    byte[] data = GetResourceByteArray(pathPattern + fileNamePart);

                    // Pairs without a resource produce no notification, as long as the resource
                    // lookup returns an empty array for them.
                    if (data.Length > 0)
                    {
                        Tuple<ElementTypes, ChangeStates> key = new Tuple<ElementTypes, ChangeStates>((ElementTypes)elementType, (ChangeStates)eventType);
                        // Pairs not listed in DefaultNotificationTypes are created enabled but
                        // with the Disabled notification type.
                        OutlookNotificationTypes notificationType = DefaultNotificationTypes.ContainsKey(key) ? DefaultNotificationTypes[key] : OutlookNotificationTypes.Disabled;
                        // Each new notification gets a random key. Duplicates are prevented by the
                        // pair check above, not by the key.
                        CreateNotification(Guid.NewGuid(), data, eventType, elementType, notificationType);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Single entry point for embedded resources. Callers pass the full resource name they built,
    /// and this class's type is passed along with it.
    /// </summary>
    private byte[] GetResourceByteArray(string fullPath)
    {
        return BinaryUtils.GetEmbeddedResource(typeof(GarraToPMModelInitializer), fullPath);
    }

    /// <summary>
    /// Creates default views from resources in two groups. Each group is chosen by which views
    /// already exist.
    /// </summary>
    private void CreateViews()
    {
        // Loaded once before both groups, so views added by the first group do not affect the
        // second check. On an empty list All returns true, so a database with no views gets both
        // groups.
        BusinessObjectList<View> currentViews = DataModel.GetLoader<View>().LoadAll();

        // ProjectViews
        if (currentViews == null
            || currentViews.Count == 0) // in 8.1.3 und 8.1.4 waren die Standardviews falsch gesetzt. Der Standard sind jetzt Projektviews (nachträglicher Fehler in 9.0.0)
        {
            // Resource names and display names are both localized. The German resource names use
            // German words.
            if (IsoCode.Equals("de"))
            {
                CreateView(Guid.NewGuid(), "Laufende_Projekte", "Laufende Projekte");
                CreateView(Guid.NewGuid(), "Budgetkritische_Projekte", "Budgetkritische Projekte");
                CreateView(Guid.NewGuid(), "Zeitkritische_Projekte", "Zeitkritische Projekte");
                CreateView(Guid.NewGuid(), "Projekte_Nach_Kategorie", "Projekte nach Kategorie");
                CreateView(Guid.NewGuid(), "Projekte_Nach_Status", "Projekte nach Status");
                CreateView(Guid.NewGuid(), "Projekte_Nach_Projektleiter", "Projekte nach Projektleiter");
                CreateView(Guid.NewGuid(), "Projekte_Nach_Kunde", "Projekte nach Kunden");
            }
            else
            {
                CreateView(Guid.NewGuid(), "Running_Projects", "Running projects");
                CreateView(Guid.NewGuid(), "Budget_Warning_Projects", "Budget warning projects");
                CreateView(Guid.NewGuid(), "Time_Warning_Projects", "Time warning projects");
                CreateView(Guid.NewGuid(), "Projects_By_Category", "Projects by category");
                CreateView(Guid.NewGuid(), "Projects_By_Status", "Projects by status");
                CreateView(Guid.NewGuid(), "Projects_By_Manager", "Projects by manager");
                CreateView(Guid.NewGuid(), "Projects_By_Client", "Projects by client");
            }
        }
        // ProgressViews
        if (currentViews == null
            || currentViews.All(k => k.Type != (int)ViewTypes.Dashboard)) // in 8.1.3 und 8.1.4 waren die Standardviews falsch gesetzt. Der Standard sind jetzt Projektviews (nachträglicher Fehler in 9.0.0)
        {
            // This group is added when no existing view has the Dashboard type, even if other
            // views exist.
            if (IsoCode.Equals("de"))
            {
                CreateView(Guid.NewGuid(), "Ausgaben_Einnahmen", "Ausgaben/Einnahmen");
                CreateView(Guid.NewGuid(), "Fertigstellungsgrad", "Fertigstellungsgrad %");
                CreateView(Guid.NewGuid(), "Meilensteintrendanalyse", "Meilensteintrendanalyse");
                CreateView(Guid.NewGuid(), "Plan_Ist_Vergleich_Arbeitsaufwand", "Plan/-Istvergleich Arbeitsaufwand");
                CreateView(Guid.NewGuid(), "Statusuebersicht", "Statusübersicht");
                CreateView(Guid.NewGuid(), "Abteilungsübersicht", "Abteilungsübersicht");
            }
            else
            {
                CreateView(Guid.NewGuid(), "Expenses_Revenues", "Expenses/Revenues");
                CreateView(Guid.NewGuid(), "Completion", "Completion %");
                CreateView(Guid.NewGuid(), "Milestone_Trend_Analysis", "Milestone Trend Analysis");
                CreateView(Guid.NewGuid(), "Plan_Actual_Comparison_Effort", "Plan/Actual-Comparison Effort");
                CreateView(Guid.NewGuid(), "Status_Overview", "Status Overview");
                CreateView(Guid.NewGuid(), "Division_Overview", "Division overview");
            }
        }
    }

    private void CreateMindMapTemplates()
    {
        // Any existing mind map template prevents all defaults from being added.
        BusinessObjectList<MindMapTemplate> currentMindMapTemplates = DataModel.GetLoader<MindMapTemplate>().LoadAll();
        //if there is already at least one mindmap template in the database, we assume, that we don't need a standard project
        if (currentMindMapTemplates != null && currentMindMapTemplates.Count > 0)
            return;

        // Each call reads the mind map resource of the same name from the language folder, and
        // that name becomes the display name.
        CreateMindMapTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Vorarbeiten" : "Prefabricates");
        CreateMindMapTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Massnahmen" : "Arragements");
        CreateMindMapTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Nachbereitung" : "Postprocessing");
        CreateMindMapTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Hausbau" : "ProductEngineeringProcess");
        CreateMindMapTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Messe" : "Exhibition");
    }

    /// <summary>
    /// Seeds four planning templates, but only when none exist.
    /// </summary>
    private void CreatePlanningTemplates()
    {
        BusinessObjectList<PlanningTemplate> currentPlanningTemplates = DataModel.GetLoader<PlanningTemplate>().LoadAll();
        //if there is already at least one planning template in the database, we assume, that we don't need a standard project
        if (currentPlanningTemplates != null && currentPlanningTemplates.Count > 0)
            return;

        CreatePlanningTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Messe" : "Exhibition");
        // Sample_Project keeps its underscore in the resource name. CreatePlanningTemplate turns
        // it into a space for display.
        CreatePlanningTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Musterprojekt" : "Sample_Project");
        CreatePlanningTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Produktentstehungsprozess" : "ProductEngineeringProcess");
        CreatePlanningTemplate(Guid.NewGuid(), IsoCode.Equals("de") ? "Hausbau" : "Construction");
    }

    /// <summary>
    /// Seeds four email templates when none exist. The resource name is the same for both
    /// languages, and only the display name is localized.
    /// </summary>
    private void CreateEmailTemplates()
    {
        BusinessObjectList<EmailTemplate> currentEmailTemplates = DataModel.GetLoader<EmailTemplate>().LoadAll();
        //if there is already at least one email template in the database, we assume, that we don't need a standard project
        if (currentEmailTemplates != null && currentEmailTemplates.Count > 0)
            return;

        // Project_Request is matched case-insensitively in CreateEmailTemplate to choose its
        // recipient rules.
        CreateEmailTemplate(Guid.NewGuid(), "Project_Launch", IsoCode.Equals("de") ? "Projektfreigabe" : "Project launch");
        CreateEmailTemplate(Guid.NewGuid(), "Project_Status", IsoCode.Equals("de") ? "Projektstatus" : "Project status");
        CreateEmailTemplate(Guid.NewGuid(), "Project_Conclusion", IsoCode.Equals("de") ? "Projektabschluss" : "Project conclusion");
        CreateEmailTemplate(Guid.NewGuid(), "Project_Request", IsoCode.Equals("de") ? "Projektantrag" : "Project request");
    }

    /// <summary>
    /// Offers sixteen reports. After the name, the flags are, in order: actions, mind map,
    /// planning, documents, budgets, work packages, manage and checklist.
    /// </summary>
    private void CreateReports()
    {
        // For example, time tracking sets only the actions flag, documents only the documents
        // flag, and budget, controlling and sales only the budgets flag.
        CreateReport(Guid.NewGuid(), "activities", true, IsoCode.Equals("de") ? "Zeiterfassung" : "Time tracking", true, false, false, false, false, false, false, false);
        CreateReport(Guid.NewGuid(), "budget", true, IsoCode.Equals("de") ? "Ausgaben / Einnahmen" : "Expenses / revenues", false, false, false, false, true, false, false, false);
        CreateReport(Guid.NewGuid(), "controlling", true, IsoCode.Equals("de") ? "Budgetübersicht" : "Budget overview", false, false, false, false, true, false, false, false);
        CreateReport(Guid.NewGuid(), "documents", true, IsoCode.Equals("de") ? "Dokumentenliste" : "Document list", false, false, false, true, false, false, false, false);
        // The letter, meeting, memo and three message reports set only the manage flag.
        CreateReport(Guid.NewGuid(), "letter", true, IsoCode.Equals("de") ? "Anschreiben" : "Letter", false, false, false, false, false, false, true, false);
        CreateReport(Guid.NewGuid(), "meeting", true, IsoCode.Equals("de") ? "Besprechung" : "Meeting", false, false, false, false, false, false, true, false);
        CreateReport(Guid.NewGuid(), "memo", true, IsoCode.Equals("de") ? "Memo" : "Memo", false, false, false, false, false, false, true, false);
        CreateReport(Guid.NewGuid(), "msg_end", true, IsoCode.Equals("de") ? "Projektabschluss" : "Project completion", false, false, false, false, false, false, true, false);
        CreateReport(Guid.NewGuid(), "msg_start", true, IsoCode.Equals("de") ? "Projektbeginn" : "Project kickoff", false, false, false, false, false, false, true, false);
        CreateReport(Guid.NewGuid(), "msg_status", true, IsoCode.Equals("de") ? "Projektstatus" : "Project status", false, false, false, false, false, false, true, false);
        // The planning reports, including the Gantt ones, set the planning and work package flags.
        CreateReport(Guid.NewGuid(), "planning", true, IsoCode.Equals("de") ? "Planungsübersicht" : "Planning overview", false, false, true, false, false, true, false, false);
        CreateReport(Guid.NewGuid(), "gantt_day", false, IsoCode.Equals("de") ? "Gantt Planungsübersicht (Tag)" : "Gantt planning overview (day)", false, false, true, false, false, true, false, false);
        CreateReport(Guid.NewGuid(), "gantt_month", false, IsoCode.Equals("de") ? "Gantt Planungsübersicht (Monat)" : "Gantt planning overview (month)", false, false, true, false, false, true, false, false);
        CreateReport(Guid.NewGuid(), "gantt_quarter", false, IsoCode.Equals("de") ? "Gantt Planungsübersicht (Quartal)" : "Gantt planning overview (quarter)", false, false, true, false, false, true, false, false);
        CreateReport(Guid.NewGuid(), "planning_plan_actual", true, IsoCode.Equals("de") ? "Planungsübersicht Soll/Ist" : "Planning overview Plan/Actual", false, false, true, false, false, true, false, false);
        CreateReport(Guid.NewGuid(), "sales", true, IsoCode.Equals("de") ? "Umsatzliste" : "Turnover list", false, false, false, false, true, false, false, false);
    }

    /// <summary>
    /// Adds one report from its resource unless a stored report already has identical content. The
    /// parameters after the name map one-to-one to the Show flags.
    /// </summary>
    private void CreateReport(Guid guid, string fileNamePart, bool isDevExpressReport, string name, bool showInActions,
        bool showInMindMap, bool showInPlanning, bool showInDocuments, bool showInBudgets, bool showInWorkPackages, bool showInManage, bool showInCheckList)
    {
        // When reports already exist, the name gets a "-IL9.0" suffix. For example, "Memo" becomes
        // "Memo-IL9.0", or "Memo-IL9.0-1" if that name is taken.
        if (null != GarraToReports && GarraToReports.Count > 0)
        {
            name = name + string.Format("-IL{0}.{1}", 9, 0);
            name = CheckReportName(GarraToReports, name);
        }
        // The resource name ends in the language folder and the file part, for example de and memo
        // for the German memo report.
        string resourceFile = string.Format("PrineNex.GarraTo.Data.Resources.Templates.Report.{0}.{1}.inlooxreport", IsoCode.Equals("de") ? "de" : "en", fileNamePart);

        byte[] data = GetResourceByteArray(resourceFile);

        // Only add Report if it doesn't exist already
        foreach (Report report in GarraToReports)
        {
            if (report.Data != null)
            {
                // The stored report's uncompressed bytes are compared with the resource bytes, so
                // a renamed report with the same content still blocks a new copy.
                byte[] compressedData = report.UncompressedData;
                if (BinaryUtils.CompareByteArray(data, compressedData))
                {
                    // A match ends the method. No row is added, and the name suffix computed above
                    // is discarded.
                    return;
                }
            }
        }

        var reportObject = new Report();
        // A new random key each time, so duplicates are caught only by the content comparison
        // above.
        reportObject.SetPrimaryKeyValue(guid);
        reportObject.UncompressedData = data;
        reportObject.Name = name;
        reportObject.ShowInManage = showInManage;
        reportObject.ShowInActions = showInActions;
        reportObject.ShowInMindMap = showInMindMap;
        reportObject.ShowInWorkPackages = showInWorkPackages;
        reportObject.ShowInPlanning = showInPlanning;
        reportObject.ShowInDocuments = showInDocuments;
        reportObject.ShowInBudgets = showInBudgets;
        reportObject.ShowInCheckList = showInCheckList;
        // Reports flagged false here are the three Gantt reports, which use the other engine.
        reportObject.ReportEngine = isDevExpressReport ? (int?)Reporting.ReportEngines.DevExpress : (int?)Reporting.ReportEngines.ListAndLabel;
        DataModel.Add(reportObject);
    }

    /// <summary>
    /// Returns the name unchanged when it is free. Otherwise it appends -1, -2 and so on until a
    /// free name is found.
    /// </summary>
    private string CheckReportName(BusinessObjectList<Report> currentReports, string name)
    {
        string tempName = name;
        var existingNames = new List<string>();
        foreach (Report reportObject in currentReports)
        {
            existingNames.Add(reportObject.Name);
        }

        int i = 1;
        // The counter grows until a name is free. The list is the report snapshot loaded once, so
        // reports added in this run are not in it.
        while (existingNames.Contains(tempName))
        {
            // Each candidate is the original name plus one counter, not a growing chain. For
            // example, with X and X-1 taken, the candidates are X-1 and then X-2, and X-2 is
            // returned.
            tempName = name + "-" + i;
            i++;
        }
        return tempName;
    }

    /// <summary>
    /// Empfang des Views Binär
    /// </summary>
    private void CreateView(Guid guid, string fileNamePart, string name)
    {
        // get Type from binary data
        string fileExtension = ".inlooxview";
        string resourceFile = string.Format("PrineNex.GarraTo.Data.Resources.Templates.View.{0}.", IsoCode.Equals("de") ? "de" : "en") + fileNamePart + fileExtension;

        // The view resource is read from memory. Both the stream and the reader are disposed once
        // the view has been added.
        using (var resstream = new MemoryStream(GetResourceByteArray(resourceFile)))
        {
            using (BinaryReader breader = new BinaryReader(resstream))
            {
                View viewObject = new View();
                // A view resource starts with a four-byte view type, and the rest is the view
                // data. ReadBytes asks for the full stream length but returns only the bytes that
                // remain.
                viewObject.Type = breader.ReadInt32();
                viewObject.UncompressedData = breader.ReadBytes((int)resstream.Length);
                viewObject.SetPrimaryKeyValue(guid);
                viewObject.Name = name;
                // Seeded views are global and belong to no contact.
                viewObject.IsGlobalView = true;
                viewObject.ContactId = Guid.Empty;
                DataModel.Add(viewObject);
            }
        }
    }


    /// <summary>
    /// Adds one mind map template from its resource under the key passed in.
    /// </summary>
    private void CreateMindMapTemplate(Guid guid, string fileNamePart)
    {
        string resourceFile = string.Format("PrineNex.GarraTo.Data.Resources.Templates.Mindmap.{0}.{1}.inlooxmindmap", IsoCode.Equals("de") ? "de" : "en", fileNamePart);

        byte[] data = GetResourceByteArray(resourceFile);

        // There is no existence check here. CreateMindMapTemplates decides whether any template is
        // added.
        var templateObject = new MindMapTemplate();
        templateObject.Data = data;
        templateObject.SetPrimaryKeyValue(guid);
        // Resource names avoid "ß", so this one template gets its display name with the umlaut
        // spelling restored.
        if (fileNamePart == "Massnahmen")
        {
            templateObject.Name = "Maßnahmen";
        }
        else
        {
            templateObject.Name = fileNamePart;
        }

        DataModel.Add(templateObject);
    }

    /// <summary>
    /// Adds one planning template from the resource of the same name, under the key passed in.
    /// </summary>
    private void CreatePlanningTemplate(Guid guid, string fileNamePart)
    {
        string resourceFile = string.Format("PrineNex.GarraTo.Data.Resources.Templates.Planning.{0}.{1}.inlooxplanning", IsoCode.Equals("de") ? "de" : "en", fileNamePart);

        byte[] data = GetResourceByteArray(resourceFile);

        var templateObject = new PlanningTemplate();
        templateObject.Data = data;
        templateObject.SetPrimaryKeyValue(guid);
        // The display name is the resource name with underscores turned into spaces. For example,
        // "Sample_Project" becomes "Sample Project".
        templateObject.Name = fileNamePart.Replace("_", " ");

        DataModel.Add(templateObject);
    }

    /// <summary>
    /// Adds one email template with its recipient and subject rules written as placeholder text.
    /// </summary>
    private void CreateEmailTemplate(Guid guid, string fileNamePart, string name)
    {
        string resourceFile = string.Format("PrineNex.GarraTo.Data.Resources.Templates.Email.{0}.{1}.inlooxmail", IsoCode.Equals("de") ? "de" : "en", fileNamePart);

        byte[] data = GetResourceByteArray(resourceFile);

        var emailTemplate = new EmailTemplate();
        emailTemplate.SetPrimaryKeyValue(guid);
        emailTemplate.UncompressedData = data;
        emailTemplate.Name = name;
        // The project request template goes to the reviewer. All others go to the team, with
        // managers in CC and customers, partners and others in BCC.
        if (fileNamePart.ToLower() == "Project_Request".ToLower())
        {
            emailTemplate.RecipientRule = "<REVIEWER>";
        }
        else
        {
            emailTemplate.RecipientRule = "<TEAM_MEMBER_ALL>";
            emailTemplate.CCRecipientRule = "<PROJECT_MANAGER_ALL>";
            emailTemplate.BCCRecipientRule = "<CUSTOMER_ALL> <PARTNER_ALL> <ADDITIONAL_ALL>";
        }
        // The subject is the project name followed by a hash sign and the project number.
        emailTemplate.SubjectRule = "<PROJECT_NAME> #<PROJECT_NUMBER>";

        DataModel.Add(emailTemplate);
    }

    /// <summary>
    /// Adds one enabled notification with the given resource data, element and change pair, and
    /// notification type.
    /// </summary>
    private void CreateNotification(Guid guid, byte[] data, int eventType, int elementType, OutlookNotificationTypes notificationType)
    {
        var notificationObject = new Notification();
        notificationObject.SetPrimaryKeyValue(guid);
        notificationObject.UncompressedData = data;
        notificationObject.EventType = eventType;
        notificationObject.ElementType = elementType;
        notificationObject.Enabled = true;
        notificationObject.NotificationType = (int)notificationType;
        DataModel.Add(notificationObject);
    }

    /// <summary>
    /// Creates the root division and four child divisions under fixed ids, each only where missing.
    /// </summary>
    private void CreateDivisions()
    {
        // The root division must exist before the others, because each of them uses it as its
        // parent.
        if (!ExistsBusinessObject<Division>(ROOTDIVISION_ID))
        {
            Division divisionObject = new Division();
            divisionObject.SetPrimaryKeyValue(ROOTDIVISION_ID);
            divisionObject.DisplayName = IsoCode.Equals("de") ? "Ihr Unternehmen" : "Your company";
            // The root and the Management child both have position 0. The four children run from 0
            // to 3.
            divisionObject.PositionNumber = 0;
            DataModel.Add(divisionObject);
        }

        Guid divisionId = new Guid("B5201EAE-B7B7-42A2-B854-25828BEE0340");
        if (!ExistsBusinessObject<Division>(divisionId))
        {
            Division divisionObject = new Division();
            divisionObject.SetPrimaryKeyValue(divisionId);
            divisionObject.DisplayName = IsoCode.Equals("de") ? "Geschäftsführung" : "Management";
            divisionObject.PositionNumber = 0;
            // Each child names ROOTDIVISION_ID as its parent.
            divisionObject.ParentDivisionId = ROOTDIVISION_ID;
            DataModel.Add(divisionObject);
        }

        divisionId = new Guid("91AA00EC-1B3E-4985-AE69-13DD0156F2E3");
        if (!ExistsBusinessObject<Division>(divisionId))
        {
            Division divisionObject = new Division();
            divisionObject.SetPrimaryKeyValue(divisionId);
            // IT has the same name in both languages, as does Marketing below.
            divisionObject.DisplayName = IsoCode.Equals("de") ? "IT" : "IT";
            divisionObject.PositionNumber = 1;
            divisionObject.ParentDivisionId = ROOTDIVISION_ID;
            DataModel.Add(divisionObject);
        }

        divisionId = new Guid("4487A4B6-14CE-4727-8B8C-935DC9533134");
        if (!ExistsBusinessObject<Division>(divisionId))
        {
            Division divisionObject = new Division();
            divisionObject.SetPrimaryKeyValue(divisionId);
            divisionObject.DisplayName = IsoCode.Equals("de") ? "Vertrieb" : "Sales";
            divisionObject.PositionNumber = 2;
            divisionObject.ParentDivisionId = ROOTDIVISION_ID;
            DataModel.Add(divisionObject);
        }


        // Marketing uses MARKETING_ID, the division the demo projects are assigned to.
        divisionId = MARKETING_ID;
        if (!ExistsBusinessObject<Division>(divisionId))
        {
            Division divisionObject = new Division();
            divisionObject.SetPrimaryKeyValue(divisionId);
            divisionObject.DisplayName = IsoCode.Equals("de") ? "Marketing" : "Marketing";
            divisionObject.PositionNumber = 3;
            divisionObject.ParentDivisionId = ROOTDIVISION_ID;
            DataModel.Add(divisionObject);
        }
    }

    /// <summary>
    /// Called on every run. Every non-root division without a parent gets the root as parent, so
    /// older databases end up with one tree under the root.
    /// </summary>
    private void UpdateDivisions()
    {
        foreach (Division divisionObject in DataModel.GetLoader<Division>().LoadAll())
        {
            if (divisionObject.DivisionId != ROOTDIVISION_ID)
            {
                if (!divisionObject.ParentDivisionId.HasValue)
                {
                    divisionObject.ParentDivisionId = ROOTDIVISION_ID;
                }
            }
        }
    }

    private string GetFilePathToActivityXaml(Type type)
    {
        string currentAssemblyPath = type.Assembly.Location;
        string subNamespace = type.Namespace.Replace("GarraTo.Workflows.", "");
        subNamespace = subNamespace.Replace("." + type.Name, "");
        subNamespace = subNamespace.Replace(".", "\\");

        return new FileInfo(currentAssemblyPath).Directory.ToString() + "\\" + subNamespace + "\\" + type.Name;
    }


    /// <summary>
    /// Creates three project states under fixed ids. Open is the one given to the demo projects.
    /// </summary>
    private void CreateProjectStates()
    {
        Guid guid = new Guid("60214635-fd68-47b8-b132-094df760c3d5");
        if (!ExistsBusinessObject<ProjectStatus>(guid))
        {
            ProjectStatus projectStatus = new ProjectStatus();
            projectStatus.SetPrimaryKeyValue(guid);
            projectStatus.Name = IsoCode.Equals("de") ? "Fertiggestellt" : "Completed";
            // Completed and Cancelled both carry progress 100 and Open carries 0. The ordinal
            // positions put Open first, Completed second and Cancelled third.
            projectStatus.Progress = 100;
            projectStatus.OrdinalPosition = 1;
            DataModel.Add(projectStatus);
        }

        guid = PROJECTSTATEOPEN_ID;
        if (!ExistsBusinessObject<ProjectStatus>(guid))
        {
            ProjectStatus projectStatus = new ProjectStatus();
            projectStatus.SetPrimaryKeyValue(guid);
            projectStatus.Name = IsoCode.Equals("de") ? "In Bearbeitung" : "Open";
            projectStatus.Progress = 0;
            projectStatus.OrdinalPosition = 0;
            DataModel.Add(projectStatus);
        }

        guid = new Guid("bf2c0966-54cb-410e-a774-b10be414b10b");
        if (!ExistsBusinessObject<ProjectStatus>(guid))
        {
            ProjectStatus projectStatus = new ProjectStatus();
            projectStatus.SetPrimaryKeyValue(guid);
            projectStatus.Name = IsoCode.Equals("de") ? "Abgebrochen" : "Cancelled";
            projectStatus.Progress = 100;
            projectStatus.OrdinalPosition = 2;
            DataModel.Add(projectStatus);
        }
    }

    /// <summary>
    /// Creates the three default reservation states where missing. Their ordinal positions 0, 1 and
    /// 2 order them for UpdateMigratedWorkpackages, which gives the first to open and the last to
    /// finished work packages.
    /// </summary>
    private void CreatePlanningReservationStates()
    {
        var pStates = new List<PlanningReservationStatus>();
        Guid guid = new Guid("DD42E0E5-9668-415E-ACFE-7A195678C05F");
        if (!ExistsBusinessObject<PlanningReservationStatus>(guid))
        {
            var planningReservationStatus = new PlanningReservationStatus();
            planningReservationStatus.SetPrimaryKeyValue(guid);
            planningReservationStatus.Name = IsoCode.Equals("de") ? "Nicht begonnen" : "To do";
            planningReservationStatus.OrdinalPosition = 0;
            planningReservationStatus.Color = -4473925;
            DataModel.Add(planningReservationStatus);
            pStates.Add(planningReservationStatus);
        }

        guid = new Guid("BCD47DC8-79DA-44CC-8752-0DD84B0DB719");
        if (!ExistsBusinessObject<PlanningReservationStatus>(guid))
        {
            PlanningReservationStatus planningReservationStatus = new PlanningReservationStatus();
            planningReservationStatus.SetPrimaryKeyValue(guid);
            planningReservationStatus.Name = IsoCode.Equals("de") ? "In Bearbeitung" : "In progress";
            planningReservationStatus.OrdinalPosition = 1;
            planningReservationStatus.Color = -11235884;
            DataModel.Add(planningReservationStatus);
            pStates.Add(planningReservationStatus);
        }

        guid = new Guid("81D9445E-7CDD-4B71-8AFF-DEE0A7A1FBDD");
        if (!ExistsBusinessObject<PlanningReservationStatus>(guid))
        {
            var planningReservationStatus = new PlanningReservationStatus();
            planningReservationStatus.SetPrimaryKeyValue(guid);
            planningReservationStatus.Name = IsoCode.Equals("de") ? "Erledigt" : "Done";
            planningReservationStatus.OrdinalPosition = 2;
            planningReservationStatus.Color = -3942757;
            DataModel.Add(planningReservationStatus);
            pStates.Add(planningReservationStatus);
        }
    }

    /// <summary>
    /// Creates three categories under fixed ids. The key project category is linked to every demo
    /// project.
    /// </summary>
    private void CreateCategories()
    {
        Guid guid = new Guid("36ec8bc8-07b5-4ada-94a7-6d7612c84377");
        if (!ExistsBusinessObject<Category>(guid))
        {
            Category category = new Category();
            category.SetPrimaryKeyValue(guid);
            category.Name = IsoCode.Equals("de") ? "Wiederkehrendes Projekt" : "Recurring Project";
            DataModel.Add(category);
        }

        guid = KEYPROJECT_ID;
        if (!ExistsBusinessObject<Category>(guid))
        {
            Category category = new Category();
            category.SetPrimaryKeyValue(guid);
            category.Name = IsoCode.Equals("de") ? "Schlüsselprojekt" : "Key Project";
            DataModel.Add(category);
        }

        guid = new Guid("6a2fea11-35b7-4ca8-bf6e-f8d1c3ddfa3e");
        if (!ExistsBusinessObject<Category>(guid))
        {
            Category category = new Category();
            category.SetPrimaryKeyValue(guid);
            category.Name = IsoCode.Equals("de") ? "Neugeschäft" : "New Business";
            DataModel.Add(category);
        }
    }

    /// <summary>
    /// Creates the accepted, rejected and open budget states under the ids defined on BudgetState.
    /// </summary>
    private void CreateBudgetStates()
    {
        Guid guid = BudgetState.BudgetStateAcceptedId;
        if (!ExistsBusinessObject<BudgetState>(guid))
        {
            BudgetState budgetState = new BudgetState();
            budgetState.SetPrimaryKeyValue(guid);
            budgetState.Name = IsoCode.Equals("de") ? "Genehmigt" : "Accepted";
            budgetState.IsHidden = false;
            DataModel.Add(budgetState);
        }

        guid = BudgetState.BudgetStateRejectedId;
        if (!ExistsBusinessObject<BudgetState>(guid))
        {
            BudgetState budgetState = new BudgetState();
            budgetState.SetPrimaryKeyValue(guid);
            budgetState.Name = IsoCode.Equals("de") ? "Abgelehnt" : "Rejected";
            // Only the rejected state is hidden.
            budgetState.IsHidden = true;
            DataModel.Add(budgetState);
        }

        guid = BudgetState.BudgetStateOpenId;
        if (!ExistsBusinessObject<BudgetState>(guid))
        {
            BudgetState budgetState = new BudgetState();
            budgetState.SetPrimaryKeyValue(guid);
            budgetState.Name = IsoCode.Equals("de") ? "Offen" : "Open";
            budgetState.IsHidden = false;
            DataModel.Add(budgetState);
        }
    }

    /// <summary>
    /// Creates four resource groups with purchase and disposition prices, under fixed ids.
    /// </summary>
    private void CreateGroups()
    {
        Guid guid = new Guid("9afb036f-97f9-4b41-ba3a-5dab618e6ace");
        if (!ExistsBusinessObject<Group>(guid))
        {
            Group group = new Group();
            group.SetPrimaryKeyValue(guid);
            group.Name = IsoCode.Equals("de") ? "Entwurf" : "Design";
            // Design, Production and Consulting have a purchase price of 40 and a disposition
            // price of 60. Maintenance has 30 and 50.
            group.PurchasePrice = 40;
            group.DispositionPrice = 60;
            // The ordinal positions order the groups as Consulting, Production, Maintenance,
            // Design.
            group.OrdinalPosition = 3;
            DataModel.Add(group);
        }

        guid = new Guid("42b78bdc-0974-4961-a92d-97f4d2ebde64");
        if (!ExistsBusinessObject<Group>(guid))
        {
            Group group = new Group();
            group.SetPrimaryKeyValue(guid);
            group.Name = IsoCode.Equals("de") ? "Produktion" : "Production";
            group.PurchasePrice = 40;
            group.DispositionPrice = 60;
            group.OrdinalPosition = 1;
            DataModel.Add(group);
        }

        guid = new Guid("cf21f393-3677-4dd8-a671-ba93a19d62d1");
        if (!ExistsBusinessObject<Group>(guid))
        {
            Group group = new Group();
            group.SetPrimaryKeyValue(guid);
            group.Name = IsoCode.Equals("de") ? "Beratung" : "Consulting";
            group.PurchasePrice = 40;
            group.DispositionPrice = 60;
            group.OrdinalPosition = 0;
            DataModel.Add(group);
        }

        guid = new Guid("e4665ff6-36bd-42e3-b265-e1773aff28ca");
        if (!ExistsBusinessObject<Group>(guid))
        {
            Group group = new Group();
            group.SetPrimaryKeyValue(guid);
            group.Name = IsoCode.Equals("de") ? "Wartung" : "Maintenance";
            group.PurchasePrice = 30;
            group.DispositionPrice = 50;
            group.OrdinalPosition = 2;
            DataModel.Add(group);
        }
    }

    /// <summary>
    /// Inserts default settings under fixed ids where missing and rewrites the version keys on
    /// every run.
    /// </summary>
    private void CreateConfigurations()
    {
        // This id is the one InitializeDatabase tests to tell a new database from an update. Its
        // value is the current year followed by a dash.
        CreateConfiguration(new Guid("d12f505d-62b9-445f-b468-007ca77de47d"), "ProjectNumber_Prefix_FixText", DateTime.Now.Year + "-");
        CreateConfiguration(new Guid("84d23b39-3312-4c87-a45f-06233f08e64d"), "Document_FileServer", "1");
        CreateConfiguration(new Guid("646e4a76-5ff8-48c7-a880-121bdbc7ffc4"), "Document_SharePointPath", "http://companyweb/");
        // The begin number 3 equals the count of demo projects created on a new database, which
        // take the numbers 0001 to 0003.
        CreateConfiguration(new Guid("65176570-2e85-4e15-81bc-2a51b3c36c89"), "ProjectNumber_Incremential_BeginNumber", "3");
        CreateConfiguration(new Guid("f05a6528-41ed-43a3-b441-2e8c45a0febd"), "ProjectNumber_Prefix_RegexDefault", DateTime.Now.Year + "-");
        CreateConfiguration(new Guid("e65cc224-64ba-4fac-819c-3d7e0951c4bc"), "Document_AutomaticallyUpdate", "0");
        CreateConfiguration(new Guid("61b2683b-daaf-4c56-81b2-3de6db2c0d2a"), "Document_SharePoint", "0");
        // The prefix rule accepts exactly four digits and a dash, which the year-based prefix
        // defaults match.
        CreateConfiguration(new Guid("16916ae0-cbd2-406e-b91d-3fc7187b1cc4"), "ProjectNumber_Prefix_RegexRule", @"^\d{4}-$");
        CreateConfiguration(new Guid("ac44cd39-ff70-4ffd-99af-408d0ee93aee"), "WorkingHoursPerDay", "8");
        CreateConfiguration(new Guid("6df1aa66-e676-4178-9da0-44a2e372cbae"), "Documents_Store_FileServer", "");
        CreateConfiguration(new Guid("9e5b77c8-ff4d-4f56-af0e-479fe27410ec"), "ProjectNumber_Incremential_Enabled", "1");
        CreateConfiguration(new Guid("e8566026-fd9e-455c-913e-4a7ddea766b3"), "Document_LibraryRule", "<COMPANY_NAME>");
        CreateConfiguration(new Guid("f1a4edc6-73e8-4175-bb80-50341a7c4bdb"), "ProjectNumber_Suffix_Enabled", "0");
        // The suffix rule accepts a dash and two word characters. The default -11 and fix texts
        // such as -DE or -EN both match it.
        CreateConfiguration(new Guid("3ea138bb-6b9d-4d3e-8e15-54b8d24eb87c"), "ProjectNumber_Suffix_RegexDefault", @"-11");
        CreateConfiguration(new Guid("78f0eab0-dc40-484f-ba83-6b1b081aa5fe"), "ProjectNumber_Suffix_Type", "4");
        CreateConfiguration(new Guid("ee67868c-db1f-49d3-8c66-98d793962deb"), "Document_SubfolderRule", "<PROJECT_NUMBER> <PROJECT_NAME>");
        CreateConfiguration(new Guid("6f1053b7-b257-4df3-8c87-d7323b7a7e62"), "ProjectNumber_Prefix_Enabled", "1");
        // Four digits is the same padding width the demo project numbers use.
        CreateConfiguration(new Guid("b90d8fe2-030e-4700-af54-d7cb6e5da881"), "ProjectNumber_Incremential_Digits", "4");
        CreateConfiguration(new Guid("0e3f6b9a-abea-42cd-b10a-e98294eddf8d"), "ProjectNumber_Suffix_RegexRule", @"-\w{2}");
        CreateConfiguration(new Guid("4f0ff403-51f5-4de2-ace8-ea6180944aaa"), "ProjectNumber_Prefix_Type", "4");

        // On the cloud role, the folder path rule starts empty. Elsewhere it starts from project
        // number and name.
        var folderpathDefault = RoleEnvironment.IsAvailable ? string.Empty : "<PROJECT_NUMBER> <PROJECT_NAME>";
        CreateConfiguration(new Guid("13168420-661e-4147-a445-fa7e783a3452"), "Document_FolderPathRule", folderpathDefault);
        // Version rows are overwritten on every run, unlike CreateConfiguration, which only
        // inserts missing keys.
        CreateVersion(new Guid("6136713a-f7d7-4fd6-90ba-179e2d0ebab3"), "Min_Required_Client_Minor", 0.ToString());
        // The minimum required client version is 9.0. The last update keys copy the
        // DatabaseVersion constants.
        CreateVersion(new Guid("d76aa177-a7a4-487c-8316-2f67c79f74cb"), "Min_Required_Client_Major", 9.ToString());
        CreateVersion(new Guid("a6f8e7f3-d5ff-4451-a50a-46910e3b0ed4"), "Last_Update_Version_Major", DatabaseVersion.LAST_UPDATE_VERSION_MAJOR.ToString());
        CreateVersion(new Guid("5ca29801-4e47-44ed-9d0f-b5fabdbe7327"), "Last_Update_Version_Minor", DatabaseVersion.LAST_UPDATE_VERSION_MINOR.ToString());
        CreateVersion(new Guid("1190a698-e38f-4ba1-8153-b3f4d9e7fc8e"), "Last_Update_Version_Revision", DatabaseVersion.LAST_UPDATE_VERSION_REVISION.ToString());
        // The symbol depends on the culture, on whether RoleEnvironment is available, and on the
        // database type. See GetCurrencySymbol.
        string currencySymbol = GetCurrencySymbol();
        CreateConfiguration(new Guid("aeddc360-cdc9-48e9-be09-f7aa1b7cfb3d"), "Currency_Symbol", currencySymbol);
        CreateConfiguration(new Guid("062f49a8-2caa-11dd-b69c-dcf155d89593"), "Currency_Digits", "2");
        // Outside a cloud role the file server path is a drive path. When RoleEnvironment is
        // available it is a bare folder name.
        var folderpath = IsoCode.Equals("de") ? @"C:\Projekte" : @"C:\Projects";
        if (RoleEnvironment.IsAvailable)
        {
            folderpath = IsoCode.Equals("de") ? "Projekte" : "Projects";
        }
        // The suffix text is built from the setup language. For example, "de" gives "-DE" and
        // English gives "-EN".
        CreateConfiguration(new Guid("6021d76f-9f79-49d1-8f3b-296ebf185fe7"), "ProjectNumber_Suffix_FixText", "-" + IsoCode.ToUpper());
        CreateConfiguration(new Guid("2043c2ef-cefc-4b5d-a680-31e55d6468d9"), "Document_FileServerPath", folderpath);
        // Client numbers use the same rules as project numbers, but with prefix and suffix
        // disabled and numbering starting at 1.
        CreateConfiguration(new Guid("FC9B769E-7583-48ee-9997-2348294D84D9"), "ClientNumber_Prefix_RegexRule", @"^\d{4}-$");
        CreateConfiguration(new Guid("74E13C2D-077A-49ec-9956-D9AE1D95B947"), "ClientNumber_Prefix_Type", "4");
        CreateConfiguration(new Guid("D6D6DFFE-2BB4-46c3-85A4-46338173FDA6"), "ClientNumber_Prefix_FixText", DateTime.Now.Year + "-");
        CreateConfiguration(new Guid("E9EA4038-2649-4c34-B0E5-9580949B08DF"), "ClientNumber_Prefix_RegexDefault", DateTime.Now.Year + "-");
        CreateConfiguration(new Guid("DB4B58A5-DF55-4557-B89C-A93519988C42"), "ClientNumber_Prefix_Enabled", "0");
        CreateConfiguration(new Guid("77971481-EF33-45be-81A7-E43AFA8F4229"), "ClientNumber_Incremential_BeginNumber", "1");
        CreateConfiguration(new Guid("45290960-C23E-4be2-9687-10CEEC974F7F"), "ClientNumber_Incremential_Digits", "4");
        CreateConfiguration(new Guid("16ABE4AC-9447-453a-8AED-310657E94AC4"), "ClientNumber_Incremential_Enabled", "1");
        CreateConfiguration(new Guid("FB97A703-FE24-45c5-949A-509F228533E7"), "ClientNumber_Suffix_Enabled", "0");
        CreateConfiguration(new Guid("183BF5A0-310B-4a31-9EEF-EB7DEBB20FAB"), "ClientNumber_Suffix_RegexDefault", @"-11");
        CreateConfiguration(new Guid("A8AAB127-DD89-417c-84C7-7EA17D8602E0"), "ClientNumber_Suffix_Type", "4");
        CreateConfiguration(new Guid("76EEC90B-1AE4-4a3e-9BB1-CB3FC24A77A2"), "ClientNumber_Suffix_RegexRule", @"-\w{2}");
        CreateConfiguration(new Guid("9691D3AB-0FBE-4170-A88B-A17376ED150E"), "ClientNumber_Suffix_FixText", "-" + IsoCode.ToUpper());
        // This key is the one GetInitializeLanguage reads. Once written it is never overwritten,
        // so it fixes the language for every later run.
        CreateConfiguration(new Guid("F016B421-7866-4277-A37A-9F2AE38A0FA2"), "Database_Initialize_this.IsoCode", IsoCode.ToLower());
        // The product family key is stored under an application id taken from AppConfig rather
        // than under a literal key.
        CreateConfiguration(AppConfig.GARRATO_PM_APPLICATION_PROGRAMMID, "Product_Family_Key", "GarraTo");
    }

    /// <summary>
    /// Picks the currency symbol written into Currency_Symbol on first setup.
    /// </summary>
    private string GetCurrencySymbol()
    {
        // Starts from the current culture, for example the euro sign under de-DE.
        string currencySymbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;

        if (RoleEnvironment.IsAvailable)
        {
            currencySymbol = IsoCode.Equals("de") ? "€" : "$";
        }

        // On SqlCe the euro sign is written as "EUR". A cloud role gets "€" for German and "$"
        // otherwise.
        if (DataModel.DataConfiguration.DbType == DBMSType.SqlCe && currencySymbol == "€")
        {
            currencySymbol = "EUR";
        }

        return currencySymbol;
    }

    /// <summary>
    /// Adds one configuration row under a fixed id, with the given key and value.
    /// </summary>
    private void CreateConfiguration(Guid guid, string key, string value)
    {
        // Configuration values are only inserted, never updated. A changed default here does not
        // reach existing databases.
        if (!ExistsBusinessObject<Configuration>(guid))
        {
            Configuration configurationObject = new Configuration();
            configurationObject.SetPrimaryKeyValue(guid);
            configurationObject.Key = key;
            configurationObject.Value = value;
            DataModel.Add(configurationObject);
        }
    }

    /// <summary>
    /// Creates the row when missing, then sets the value either way and passes the row to the
    /// model, so the stored value follows the value passed in on every run.
    /// </summary>
    private void CreateVersion(Guid guid, string key, string value)
    {
        Configuration versionObject = GetSingleBusinessObject<Configuration>(guid);
        if (versionObject == null)
        {
            versionObject = new Configuration();
            versionObject.SetPrimaryKeyValue(guid);
            versionObject.Key = key;
        }
        versionObject.Value = value;
        DataModel.Add(versionObject);
    }

    /// <summary>
    /// Seeds five role permission rows with role types 2, 4, 8, 16 and 32. Each call passes 29
    /// flags in three groups: project rights, tab access and modify rights, then action, note, work
    /// package and checklist rights.
    /// </summary>
    private void CreateRolePermissions()
    {
        //RolePermission : Owner
        CreateRolePermission(new Guid("b3392767-0128-42ee-a948-a2e79499c859"), 2, true, true, true, true, true, //Project-Node
                true, true, true, true, true, true, true, true, true, true, true, //Tabs: Access-/Modify-Node
                true, true, true, true, true, true, true, true, true, true, true, true, true);

        //RolePermission : Member
        CreateRolePermission(new Guid("04445dd7-6e20-44e8-80dd-52f96627290d"), 4, true, true, false, false, false,   //Project-Node
                true, true, true, true, false, true, true, true, false, true, false, //Tabs: Access-/Modify-Node
                true, true, true, true, true, true, false, true, true, false, true, true, true);

        //RolePermission : Observer
        CreateRolePermission(new Guid("095f450e-bcb7-41fb-a68a-4096779223de"), 8, false, false, false, false, false,   //Project-Node
                false, false, false, false, false, false, false, false, false, false, false, //Tabs: Access-/Modify-Node
                false, false, false, false, false, true, false, true, false, false, false, false, true);

        //RolePermission : None
        CreateRolePermission(new Guid("b98d96c8-4ded-49ff-b0da-fe25b150bbd8"), 16, false, false, false, false, false, //Project-Node
                false, false, false, false, false, false, false, false, false, false, false, //Tabs: Access-/Modify-Node
                false, false, false, false, false, false, false, false, false, false, false, false, false);

        //RolePermission : Unknown
        CreateRolePermission(new Guid("d1497d92-0b70-4a17-87ff-6dd883a53ea5"), 32, false, false, false, false, false, //Project-Node
                false, false, false, false, false, false, false, false, false, false, false, //Tabs: Access-/Modify-Node
                false, false, false, false, false, false, false, false, false, false, false, false, false);
    }

    /// <summary>
    /// Arguments are positional and match the assignment order below, so the calls in
    /// CreateRolePermissions must keep exactly this order. Existing permissions are never updated.
    /// </summary>
    private void CreateRolePermission(Guid g, short RoleType, bool projectRead, bool projectModify, bool projectDelete, bool projectLock,
            bool contactModify, bool manageAccess, bool minmapAccess, bool planningAccess, bool documentAccess, bool budgetAccess, bool reportRead,
            bool manageModify, bool minmapModify, bool planningModify, bool documentModify, bool budgetModify, bool actionAccess, bool acitionModify,
            bool userAcitionAccess, bool userActionModify, bool freeActionModify, bool addNote, bool deleteNote, bool deleteUserNote, //technically manage, actions , noter are submenu access rights 
            bool workPackageAccess, bool workPackageModify, bool checkListAccess, bool checkListModify, bool noteAccess)
    {
        if (!ExistsBusinessObject<RolePermission>(g))
        {
            RolePermission rolePermissionObject = new RolePermission();
            rolePermissionObject.SetPrimaryKeyValue(g);
            // RoleType is the short passed first, a different value in each of the five calls.
            rolePermissionObject.RoleType = RoleType;
            // In the first group, Member gets read and modify but no delete, lock or contact
            // modify, while Owner gets all five.
            rolePermissionObject.ProjectRead = projectRead;
            rolePermissionObject.ProjectModify = projectModify;
            rolePermissionObject.ProjectDelete = projectDelete;
            rolePermissionObject.ProjectLock = projectLock;
            rolePermissionObject.ContactModify = contactModify;
            // In the second group, Member sets every flag except budget access, planning modify
            // and budget modify.
            rolePermissionObject.ManageAccess = manageAccess;
            rolePermissionObject.MindMapAccess = minmapAccess;
            rolePermissionObject.PlanningAccess = planningAccess;
            rolePermissionObject.DocumentAccess = documentAccess;
            rolePermissionObject.BudgetAccess = budgetAccess;
            rolePermissionObject.ReportRead = reportRead;
            rolePermissionObject.ManageModify = manageModify;
            rolePermissionObject.MindMapModify = minmapModify;
            rolePermissionObject.PlanningModify = planningModify;
            rolePermissionObject.DocumentModify = documentModify;
            rolePermissionObject.BudgetModify = budgetModify;
            // In the third group, positions 1 to 13 run from action access to note access. For
            // example, the Observer row sets only positions 6, 8 and 13: add note, delete user
            // note and note access.
            rolePermissionObject.ActionAccess = actionAccess;
            rolePermissionObject.ActionModify = acitionModify;
            rolePermissionObject.UserActionAccess = userAcitionAccess;
            rolePermissionObject.UserActionModify = userActionModify;
            rolePermissionObject.FreeActionModify = freeActionModify;
            // Member's third group sets every flag except delete note and work package modify.
            rolePermissionObject.AddNote = addNote;
            rolePermissionObject.DeleteNote = deleteNote;
            rolePermissionObject.DeleteUserNote = deleteUserNote;
            rolePermissionObject.WorkPackageAccess = workPackageAccess;
            rolePermissionObject.WorkPackageModify = workPackageModify;
            rolePermissionObject.CheckListAccess = checkListAccess;
            rolePermissionObject.CheckListModify = checkListModify;
            rolePermissionObject.NoteAccess = noteAccess;
            DataModel.Add(rolePermissionObject);
        }
    }

    /// <summary>
    /// Adds one sample budget position template with two group links and three unit prices, each
    /// under a fixed id.
    /// </summary>
    private void CreateBudgetPositionTemplates()
    {
        // Create a Template
        var guid = new Guid("a4f9feee-80b2-4269-ba68-1fc6e6bd34cb");
        if (!ExistsBusinessObject<BudgetPositionTemplate>(guid))
        {
            var budgetPositionTemplate = new BudgetPositionTemplate();
            budgetPositionTemplate.SetPrimaryKeyValue(guid);
            budgetPositionTemplate.ShortDescription = IsoCode.Equals("de") ? "Beispielposten" : "Sample Asset";
            budgetPositionTemplate.LongDescription = IsoCode.Equals("de") ? "Postenbeschreibung" : "Description of the asset";
            budgetPositionTemplate.Quantity = 1;

            // The template is added before its children, which take its id.
            DataModel.Add(budgetPositionTemplate);

            // Create the BudgetPositionTemplateGroupRelations
            CreateBudgetPositionTemplateGroupRelations(budgetPositionTemplate);

            // Create the BudgetPositionTemplatePrice
            CreateBudgetPositionTemplatePrice(budgetPositionTemplate);
        }
    }

    /// <summary>
    /// Creates the budget position template groups.
    /// </summary>
    /// <param name="template">The template.</param>
    private void CreateBudgetPositionTemplateGroupRelations(BudgetPositionTemplate template)
    {
        // The group ids here must match those used in CreateGroups. Both groups are stored by the
        // first save, before this second batch.
        var guid = new Guid("f49afd3d-71bd-4a1c-9b91-121e811c19f9");
        if (!ExistsBusinessObject<BudgetPositionTemplateGroup>(guid))
        {
            var budgetPositionTemplateGroup = new BudgetPositionTemplateGroup();
            budgetPositionTemplateGroup.SetPrimaryKeyValue(guid);
            budgetPositionTemplateGroup.BudgetPositionTemplateId = template.BudgetPositionTemplateId;
            budgetPositionTemplateGroup.GroupId = new Guid("42b78bdc-0974-4961-a92d-97f4d2ebde64"); // Production

            DataModel.Add(budgetPositionTemplateGroup);
        }

        guid = new Guid("3f21d2f7-7024-4cae-ba23-afe6976bdcc0");
        if (!ExistsBusinessObject<BudgetPositionTemplateGroup>(guid))
        {
            var budgetPositionTemplateGroup = new BudgetPositionTemplateGroup();
            budgetPositionTemplateGroup.SetPrimaryKeyValue(guid);
            budgetPositionTemplateGroup.BudgetPositionTemplateId = template.BudgetPositionTemplateId;
            budgetPositionTemplateGroup.GroupId = new Guid("cf21f393-3677-4dd8-a671-ba93a19d62d1"); // Consulting

            DataModel.Add(budgetPositionTemplateGroup);
        }
    }

    /// <summary>
    /// Adds three unit prices to the template: minute at 1 and 2, day at 350 and 500, hour at 40
    /// and 60.
    /// </summary>
    private void CreateBudgetPositionTemplatePrice(BudgetPositionTemplate template)
    {
        var guid = new Guid("22ddc30b-e6b1-41bd-81a2-6b3a33cf1b15");
        if (!ExistsBusinessObject<BudgetPositionTemplatePrice>(guid))
        {
            var budgetPositionTemplatePrice = new BudgetPositionTemplatePrice();
            budgetPositionTemplatePrice.SetPrimaryKeyValue(guid);
            budgetPositionTemplatePrice.BudgetPositionTemplateId = template.BudgetPositionTemplateId;
            // Minute is the same word in both languages.
            budgetPositionTemplatePrice.Unit = IsoCode.Equals("de") ? "Minute" : "Minute";
            budgetPositionTemplatePrice.PurchasePricePerUnit = 1;
            budgetPositionTemplatePrice.DispositionPricePerUnit = 2;

            DataModel.Add(budgetPositionTemplatePrice);
        }

        guid = new Guid("bd5f8197-d1f1-47c7-a811-a6eb4d21c970");
        if (!ExistsBusinessObject<BudgetPositionTemplatePrice>(guid))
        {
            var budgetPositionTemplatePrice = new BudgetPositionTemplatePrice();
            budgetPositionTemplatePrice.SetPrimaryKeyValue(guid);
            budgetPositionTemplatePrice.BudgetPositionTemplateId = template.BudgetPositionTemplateId;
            budgetPositionTemplatePrice.Unit = IsoCode.Equals("de") ? "Tag" : "Day";
            budgetPositionTemplatePrice.PurchasePricePerUnit = 350;
            budgetPositionTemplatePrice.DispositionPricePerUnit = 500;

            DataModel.Add(budgetPositionTemplatePrice);
        }

        guid = new Guid("84463a0d-6a8a-4f12-a4b6-f79c4531ae0d");
        if (!ExistsBusinessObject<BudgetPositionTemplatePrice>(guid))
        {
            var budgetPositionTemplatePrice = new BudgetPositionTemplatePrice();
            budgetPositionTemplatePrice.SetPrimaryKeyValue(guid);
            budgetPositionTemplatePrice.BudgetPositionTemplateId = template.BudgetPositionTemplateId;
            budgetPositionTemplatePrice.Unit = IsoCode.Equals("de") ? "Stunde" : "Hour";
            // The hourly prices of 40 and 60 equal the prices of the Production and Consulting
            // groups the template is linked to.
            budgetPositionTemplatePrice.PurchasePricePerUnit = 40;
            budgetPositionTemplatePrice.DispositionPricePerUnit = 60;

            DataModel.Add(budgetPositionTemplatePrice);
        }
    }

    private void CreateSampleProject()
    {
        Project project = new Project { Name = IsoCode.Equals("de") ? "Demoprojekt" : "Sample Project", StartDate = DateTime.Now, EndDate = DateTime.Now.AddDays(30), Note = IsoCode.Equals("de") ? "Fügen Sie Ihre Notizen hier ein" : "Enter your notes here", Number = "2007-0001" };
        DataModel.Add(project);

    }

    /// <summary>
    /// Creates the Standard WorkingTime Entries 8:00 - 16:00
    /// </summary>
    /// <param name="sourceTimeZoneInfo"></param>
    private void CreateStandardWorkingTimeEntries(TimeZoneInfo sourceTimeZoneInfo)
    {
        // Sunday
        Guid guid = new Guid("7bec9bc5-75e9-4206-889a-33720cb1cbda");
        // Unlike the 24/7 and weekend sets, each standard day is checked by its own key, so
        // missing days are filled in one by one.
        if (!ExistsBusinessObject<WorkingTime>(guid))
        {
            WorkingTime workingTime = new WorkingTime();
            workingTime.SetPrimaryKeyValue(guid);
            workingTime.WeekDay = 0;
            // The fixed 8:00 to 16:00 times are read in the given time zone and turned into local
            // time. For example, with a source one hour ahead of local, 8:00 becomes 7:00.
            workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 8, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 16, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            // Sunday keeps the 8:00 to 16:00 hours but is marked as a non-working day.
            workingTime.IsWorkDay = false;
            // WeekDay counts from Sunday as 0, as the day comments show, while OrdinalPosition
            // lists Monday first at 0 and Sunday last at 6.
            workingTime.OrdinalPosition = 6;
            workingTime.CalendarId = Calendar.DefaultCalendarId;
            DataModel.Add(workingTime);
        }

        // Monday
        guid = new Guid("d464887e-f29f-4771-9b9d-6ddc5eb0bbb5");
        if (!ExistsBusinessObject<WorkingTime>(guid))
        {
            WorkingTime workingTime = new WorkingTime();
            workingTime.SetPrimaryKeyValue(guid);
            workingTime.WeekDay = 1;
            workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 8, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 16, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            // Monday to Friday are working days of eight hours each, equal to the
            // WorkingHoursPerDay default of 8.
            workingTime.IsWorkDay = true;
            workingTime.OrdinalPosition = 0;
            workingTime.CalendarId = Calendar.DefaultCalendarId;
            DataModel.Add(workingTime);
        }

        // Tuesday
        guid = new Guid("304d9302-3a10-4187-a4b1-7b7c3c49bd49");
        if (!ExistsBusinessObject<WorkingTime>(guid))
        {
            WorkingTime workingTime = new WorkingTime();
            workingTime.SetPrimaryKeyValue(guid);
            workingTime.WeekDay = 2;
            workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 8, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 16, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.IsWorkDay = true;
            workingTime.OrdinalPosition = 1;
            workingTime.CalendarId = Calendar.DefaultCalendarId;
            DataModel.Add(workingTime);
        }

        // Wednesday
        guid = new Guid("d67451c4-a43a-426a-8093-7c0ef7cb967f");
        if (!ExistsBusinessObject<WorkingTime>(guid))
        {
            WorkingTime workingTime = new WorkingTime();
            workingTime.SetPrimaryKeyValue(guid);
            workingTime.WeekDay = 3;
            workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 8, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 16, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.IsWorkDay = true;
            workingTime.OrdinalPosition = 2;
            workingTime.CalendarId = Calendar.DefaultCalendarId;
            DataModel.Add(workingTime);
        }

        // Thursday
        guid = new Guid("6dc5b275-4e58-43d4-a408-83967cd62198");
        if (!ExistsBusinessObject<WorkingTime>(guid))
        {
            WorkingTime workingTime = new WorkingTime();
            workingTime.SetPrimaryKeyValue(guid);
            workingTime.WeekDay = 4;
            workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 8, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 16, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.IsWorkDay = true;
            workingTime.OrdinalPosition = 3;
            workingTime.CalendarId = Calendar.DefaultCalendarId;
            DataModel.Add(workingTime);
        }

        // Friday
        guid = new Guid("10770461-0c99-4906-8fd8-cbff988e08a6");
        if (!ExistsBusinessObject<WorkingTime>(guid))
        {
            WorkingTime workingTime = new WorkingTime();
            workingTime.SetPrimaryKeyValue(guid);
            workingTime.WeekDay = 5;
            workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 8, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 16, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.IsWorkDay = true;
            workingTime.OrdinalPosition = 4;
            workingTime.CalendarId = Calendar.DefaultCalendarId;
            DataModel.Add(workingTime);
        }

        // Saturday
        guid = new Guid("9e4d56db-0ab9-43b2-ac51-e459ab103999");
        if (!ExistsBusinessObject<WorkingTime>(guid))
        {
            WorkingTime workingTime = new WorkingTime();
            workingTime.SetPrimaryKeyValue(guid);
            workingTime.WeekDay = 6;
            workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 8, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 16, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
            // Saturday, like Sunday, keeps the hours but is not a working day.
            workingTime.IsWorkDay = false;
            workingTime.OrdinalPosition = 5;
            workingTime.CalendarId = Calendar.DefaultCalendarId;

            DataModel.Add(workingTime);
        }
    }

    /// <summary>
    /// Deletes every client license and saves at once. It returns false instead of throwing on any
    /// failure.
    /// </summary>
    private bool RemoveAllClientLicenses()
    {
        bool successfull = true;

        try
        {
            BusinessObjectList<ClientLicense> current = DataModel.GetLoader<ClientLicense>().LoadAll();
            // The list is walked from the end so deletions do not shift the indexes still to
            // visit. Any failure is swallowed and reported only through the return value.
            for (int i = current.ToList().Count - 1; i >= 0; i--)
            {
                // Each license goes through DataModel.Delete, unlike the later cleanup in
                // InitializeDatabase, which calls Delete on each license object.
                DataModel.Delete(current[i]);
            }

            // This runs before InitializeDatabase adds any object, so this save holds no seed data
            // from this class.
            DataModel.SaveChanges();
        }
        catch (Exception)
        {
            successfull = false;
        }

        return successfull;
    }

    /// <summary>
    /// Creates the Standard WorkingTime Entries 0:00 - 24:00
    /// </summary>
    /// <param name="sourceTimeZoneInfo"></param>
    private void CreateTwentyFourWorkingTimeEntries(TimeZoneInfo sourceTimeZoneInfo)
    {
        // The 24/7 entries are added only when that calendar has no working times, and then all
        // seven at once. A partly filled calendar is left as it is.
        if (DataModel.GetLoader<WorkingTime>().Where(workingtime => workingtime.CalendarId == Calendar.Default24HourCalendarId).Count > 0)
            return;

        // Sunday
        var workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("6FA9A21B-F9D0-47BA-9D20-8862FFD75177"));  //damit Es auch beim Nachimport mit GarraTo-Cleaner wieder gleich ist!
        workingTime.WeekDay = 0;
        // The start is midnight of the first day, read in the source zone and converted to local
        // time.
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        // The end is midnight on the following day, so each entry spans a full 24 hours.
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        // All seven days are working days in the 24/7 calendar.
        workingTime.IsWorkDay = true;
        // Sunday gets ordinal position 6, after Monday to Saturday.
        workingTime.OrdinalPosition = 6;
        workingTime.CalendarId = Calendar.Default24HourCalendarId;
        DataModel.Add(workingTime);

        // Monday
        workingTime = new WorkingTime();
        // Each day has its own fixed key, so the set is the same on every database.
        workingTime.SetPrimaryKeyValue(new Guid("E9A67DB7-FF84-4BAF-BFE1-5375F1C2245F"));  //2
        workingTime.WeekDay = 1;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 0;
        workingTime.CalendarId = Calendar.Default24HourCalendarId;
        DataModel.Add(workingTime);

        // Tuesday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("8C27F93E-4D5C-400D-A345-E166EFAD109F"));  //3
        workingTime.WeekDay = 2;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 1;
        workingTime.CalendarId = Calendar.Default24HourCalendarId;
        DataModel.Add(workingTime);

        // Wednesday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("61FDFBF3-9201-4823-81D6-615A5BD1A098"));  //4
        workingTime.WeekDay = 3;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 2;
        workingTime.CalendarId = Calendar.Default24HourCalendarId;
        DataModel.Add(workingTime);

        // Thursday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("CB1512AA-0107-46BB-8FE4-1D65EA565447"));  //5
        workingTime.WeekDay = 4;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 3;
        workingTime.CalendarId = Calendar.Default24HourCalendarId;
        DataModel.Add(workingTime);

        // Friday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("B760789D-2518-41E3-9720-20B97B9F2926"));  //6
        workingTime.WeekDay = 5;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 4;
        workingTime.CalendarId = Calendar.Default24HourCalendarId;
        DataModel.Add(workingTime);

        // Saturday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("28C60AE1-E020-45C3-9C40-77C5EE5CF726"));  //7
        workingTime.WeekDay = 6;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 5;
        workingTime.CalendarId = Calendar.Default24HourCalendarId;
        DataModel.Add(workingTime);
    }

    /// <summary>
    /// Creates the Standard WorkingTime Entries Weekend = nonworkday
    /// </summary>
    /// <param name="sourceTimeZoneInfo"></param>
    private void CreateWeekendWorkingTimeEntries(TimeZoneInfo sourceTimeZoneInfo)
    {
        // The whole set is skipped when the weekend calendar already has any working time.
        if (DataModel.GetLoader<WorkingTime>().Where(workingtime => workingtime.CalendarId == Calendar.DefaultWeekendCalendarId).Count > 0)
            return;

        // Sunday
        var workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("28039678-1FCA-4FC7-964D-392E2057F4E3"));
        workingTime.WeekDay = 0;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        // In the weekend calendar only Sunday and Saturday are working days, the reverse of the
        // standard calendar.
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 6;
        workingTime.CalendarId = Calendar.DefaultWeekendCalendarId;
        DataModel.Add(workingTime);

        // Monday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("DB3261C4-6ABB-425F-BCCE-484A91FB75CB"));
        workingTime.WeekDay = 1;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        // Monday to Friday are non-working days here, each still spanning a full day.
        workingTime.IsWorkDay = false;
        workingTime.OrdinalPosition = 0;
        workingTime.CalendarId = Calendar.DefaultWeekendCalendarId;
        DataModel.Add(workingTime);

        // Tuesday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("A9905ADE-FC38-44E1-96FD-85EBE9021901"));
        workingTime.WeekDay = 2;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = false;
        workingTime.OrdinalPosition = 1;
        workingTime.CalendarId = Calendar.DefaultWeekendCalendarId;
        DataModel.Add(workingTime);

        // Wednesday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("4568C00D-B72E-42E7-8F7B-847F03C9EE1E"));
        workingTime.WeekDay = 3;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = false;
        workingTime.OrdinalPosition = 2;
        workingTime.CalendarId = Calendar.DefaultWeekendCalendarId;
        DataModel.Add(workingTime);

        // Thursday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("866F9817-CF58-4ECA-AF56-3FD9C6632C4E"));
        workingTime.WeekDay = 4;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = false;
        workingTime.OrdinalPosition = 3;
        workingTime.CalendarId = Calendar.DefaultWeekendCalendarId;
        DataModel.Add(workingTime);

        // Friday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("150673E1-49D4-4DCC-8546-31CDD493621B"));
        workingTime.WeekDay = 5;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.IsWorkDay = false;
        workingTime.OrdinalPosition = 4;
        workingTime.CalendarId = Calendar.DefaultWeekendCalendarId;
        DataModel.Add(workingTime);

        // Saturday
        workingTime = new WorkingTime();
        workingTime.SetPrimaryKeyValue(new Guid("AC7496B8-F635-4479-B609-6981C87EB1D6"));
        workingTime.WeekDay = 6;
        workingTime.StartTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 1, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        workingTime.EndTime = TimeZoneInfo.ConvertTime(new DateTime(1900, 1, 2, 0, 0, 0), sourceTimeZoneInfo, TimeZoneInfo.Local);
        // Saturday closes the set as a working day at ordinal position 5.
        workingTime.IsWorkDay = true;
        workingTime.OrdinalPosition = 5;
        workingTime.CalendarId = Calendar.DefaultWeekendCalendarId;
        DataModel.Add(workingTime);
    }

    #region Public Helper

    /// <summary>
    /// Thin wrapper over GetSingleBusinessObject. It shares the per-type snapshot and loads all
    /// rows of T on first use.
    /// </summary>
    private bool ExistsBusinessObject<T>(Guid primaryKey) where T : BusinessObject
    {
        return GetSingleBusinessObject<T>(primaryKey) == null ? false : true;
    }

    /// <summary>
    /// Looks up one object of type T by primary key in the per-type cache.
    /// </summary>
    private T GetSingleBusinessObject<T>(Guid primaryKey) where T : BusinessObject
    {
        IEnumerable businessObjects = null;
        // The first request for a type loads every row of that type. Later requests for any key of
        // the same type reuse that list without going back to the database.
        if (!Cache.TryGetValue(typeof(T), out businessObjects))
        {
            // For example, the first ExistsBusinessObject<Division> call loads all divisions, and
            // the next four division checks read that same list.
            businessObjects = DataModel.GetLoader<T>().LoadAll();
            Cache.Add(typeof(T), businessObjects);
        }

        // Existence checks read from a snapshot loaded once per type and cached for the whole run.
        // Objects added through DataModel.Add afterwards are not in that snapshot, so a second
        // check for the same key in the same run still reports it as missing. SingleOrDefault
        // throws if two loaded rows share a primary key.
        return businessObjects.OfType<T>().Where(bo => bo.PrimaryKeyValue == primaryKey).SingleOrDefault();
    }

    #endregion
}
}

-- The message server's database on MariaDB (stands in for its SQL Server): loaded by db/start.sh, re-runnable.
DROP DATABASE IF EXISTS paris;
CREATE DATABASE paris CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'paris'@'localhost' IDENTIFIED BY 'paris-db';
CREATE USER IF NOT EXISTS 'paris'@'127.0.0.1' IDENTIFIED BY 'paris-db';
GRANT ALL PRIVILEGES ON paris.* TO 'paris'@'localhost';
GRANT ALL PRIVILEGES ON paris.* TO 'paris'@'127.0.0.1';
USE paris;

-- Tables and columns as the maps in 006_PARISMessage name them (generated with NHibernate's SchemaExport,
-- MySQL dialect; no foreign keys: rows may point at rows that are not there, as NotFound.Ignore expects).

create table RIS_GetReadCases (
        DocID INTEGER NOT NULL AUTO_INCREMENT,
       RepDate DATETIME(6),
       ImagingSite VARCHAR(255),
       BillingType VARCHAR(255),
       primary key (DocID)
    );

create table RIS_View_LastStudyDatePts (
        PATID INTEGER not null,
       PATID1 VARCHAR(255) not null,
       PATID1Trans VARCHAR(255),
       PATID2 VARCHAR(255),
       PATID2Trans VARCHAR(255),
       PATNachname VARCHAR(255) not null,
       PATNachnameTrans VARCHAR(255),
       PATVorname VARCHAR(255),
       PATVornameTrans VARCHAR(255),
       PAT2Vorname VARCHAR(255),
       PAT2VornameTrans VARCHAR(255),
       PATGebName VARCHAR(255),
       PATGebNameTrans VARCHAR(255),
       PATGebDatum DATETIME(6),
       PATGebDatumTrans VARCHAR(255),
       PATGeschlecht VARCHAR(255),
       PATGeschlechtTrans VARCHAR(255),
       PATGroesse INTEGER,
       PATGewicht FLOAT,
       PATStrasse VARCHAR(255),
       PATZusatz VARCHAR(255),
       PATPLZ VARCHAR(255),
       PATWohnort VARCHAR(255),
       PATSonstiges1 VARCHAR(255),
       PATSonstiges2 VARCHAR(255),
       PATDSStatus TINYINT(1),
       PATStatus VARCHAR(255),
       PATNeu TINYINT(1),
       PATSozVersNr VARCHAR(255),
       PATRasse INTEGER,
       FKeyKVID VARCHAR(255),
       FKeyAufenthaltsortID INTEGER,
       PATNationalitaet VARCHAR(255),
       TeachingCase INTEGER,
       FKeyPATID INTEGER,
       Changed TINYINT(1) not null,
       KKasse TINYINT(1),
       PATArbeitgeber VARCHAR(255),
       VKDatum VARCHAR(255),
       Datum DATETIME(6),
       FKeyAllID INTEGER,
       FKeyRiskID INTEGER,
       FKeyMedID INTEGER,
       Kasse VARCHAR(255),
       PATStatusZusatz VARCHAR(255),
       KartenNr VARCHAR(255),
       Email VARCHAR(255),
       ZipCode VARCHAR(255),
       Deleted INTEGER,
       Phone VARCHAR(255),
       PATAddress VARCHAR(255),
       LastStudyDate DATETIME(6),
       FKeyPayerID INTEGER,
       FKeyUeberweiserID INTEGER,
       PolicyGroup VARCHAR(255),
       PolicyNumber VARCHAR(255),
       primary key (PATID)
    );

create table tblAccessions (
        AccessionID int not null,
       Accession VARCHAR(255) not null,
       Changed bit default 1  not null,
       primary key (AccessionID)
    );

create table tblAllergie (
        AllergieID int not null,
       AllergieName VARCHAR(50),
       primary key (AllergieID)
    );

create table tblArchivePathes (
        ArchiveID int not null,
       ArchivePath VARCHAR(200),
       ArchiveUNC VARCHAR(200),
       MirrorPath VARCHAR(200),
       MirrorUNC VARCHAR(200),
       ArchiveSize int not null,
       Active bit,
       Changed bit default 1  not null,
       primary key (ArchiveID)
    );

create table tblAssets (
        AssetID int not null,
       AssetID1 VARCHAR(255),
       AssetType VARCHAR(255),
       Location VARCHAR(50),
       CurLocation VARCHAR(50),
       Issue bit,
       primary key (AssetID)
    );

create table tblBag (
        BoxID int not null,
       FKeyAssetID1 VARCHAR(255),
       BoxName VARCHAR(255),
       `Change` bit default 1  not null,
       primary key (BoxID)
    );

create table tblBirads (
        ID int NOT NULL AUTO_INCREMENT,
       Code VARCHAR(10),
       Descr VARCHAR(50),
       HighlightColor INTEGER,
       primary key (ID)
    );

create table tblBodyparts (
        BodypartID int not null,
       Bodypart VARCHAR(255),
       Changed bit default 1  not null,
       primary key (BodypartID)
    );

create table tblCheck (
        CheckID int NOT NULL AUTO_INCREMENT,
       CheckDate datetime not null,
       CheckArchiveSpace decimal not null,
       CheckArchiveSpaceFree decimal not null,
       CheckArchiveSpaceUsed decimal not null,
       CheckArchiveSpaceUsedNew decimal not null,
       primary key (CheckID)
    );

create table tblDensity (
        ID INTEGER NOT NULL AUTO_INCREMENT,
       Code VARCHAR(255),
       Description VARCHAR(255),
       primary key (ID)
    );

create table tblDeviceNames (
        DevNameID int not null,
       DevName VARCHAR(255),
       Changed bit default 1  not null,
       primary key (DevNameID)
    );

create table tblDeviceTypes (
        DevTypeID int not null,
       DevType VARCHAR(255),
       Changed bit default 1  not null,
       primary key (DevTypeID)
    );

create table tblDiagnose (
        DID int not null,
       DText VARCHAR(255),
       Dicd VARCHAR(10),
       DKurz VARCHAR(15),
       primary key (DID)
    );

create table tblDicomAETs (
        AETID INTEGER not null,
       AET VARCHAR(255),
       IPAdress VARCHAR(255),
       IPPort INTEGER,
       CallingAET VARCHAR(255),
       CallingHostName VARCHAR(255),
       AETSiemens TINYINT(1),
       AETDicomForward TINYINT(1),
       AETHTMLForward TINYINT(1),
       AETOverWrite TINYINT(1),
       ModalityName VARCHAR(255),
       ModalityType VARCHAR(255),
       ModalityLocation VARCHAR(255),
       ReceivedImages DOUBLE,
       StoreOnly TINYINT(1),
       QROnly TINYINT(1),
       Changed TINYINT(1),
       InternalID TINYINT(1),
       ForwardNewOnly TINYINT(1),
       UserManagement TINYINT(1),
       WLSendOnce TINYINT(1),
       StandardExamTime INTEGER,
       WorkStart VARCHAR(255),
       WorkEnd VARCHAR(255),
       WorkDays INTEGER,
       AgentForward TINYINT(1),
       primary key (AETID)
    );

create table tblDocuments (
        DocID int not null,
       Ver BINARY(8),
       FKeyStudyID int not null,
       DocFilename VARCHAR(255) not null,
       Typist VARCHAR(25),
       FKeyReporterID int,
       Changed bit default 1  not null,
       Status int default 0 ,
       DocDatum datetime,
       RepStat VARCHAR(50),
       Deleted bit default 0 ,
       DocTitle VARCHAR(255),
       SeriesUID VARCHAR(255),
       SOPInstanceUID VARCHAR(255),
       primary key (DocID)
    );

create table tblFacharzt (
        FArztID int not null,
       FAAnrede VARCHAR(10),
       FATitel1 VARCHAR(10),
       FATitel2 VARCHAR(20),
       FANachname VARCHAR(80),
       FAVorname VARCHAR(80),
       FAGebiet VARCHAR(80),
       FKeyStationID1 int,
       FADWahl VARCHAR(10),
       FATelefon VARCHAR(50),
       primary key (FArztID)
    );

create table tblImageFlowLog (
        ID INTEGER NOT NULL AUTO_INCREMENT,
       StudyUID VARCHAR(255),
       SeriesUID VARCHAR(255),
       ImageUID VARCHAR(255),
       PatientName VARCHAR(255),
       Site VARCHAR(255),
       Direction VARCHAR(255),
       EventDate DATETIME(6),
       ForwardedTo VARCHAR(255),
       ForwardedDate DATETIME(6),
       primary key (ID)
    );

create table tblImages (
        ImageID int not null,
       FKeySeriesID int not null,
       ImageUID VARCHAR(100) not null unique,
       ImageCols int,
       ImageRows int,
       ImageKVP int,
       ImageDCD int,
       ImageExpTime int,
       ImageExp int,
       ImageXRay int,
       ImageLocation float,
       ImageST int,
       ImageNr int,
       Changed bit default 1  not null,
       ImageFilename VARCHAR(100),
       ImageDate datetime,
       ImageTime datetime,
       ImageOperatorName VARCHAR(50),
       Status int,
       XRayDose VARCHAR(10) default 0 ,
       ImageBodypart VARCHAR(200),
       jpg bit,
       primary key (ImageID)
    );

create table tblInvitation (
        InvitationID INTEGER NOT NULL AUTO_INCREMENT,
       FK_PatientID INTEGER,
       InvitationType INTEGER,
       DateSent DATETIME(6),
       primary key (InvitationID)
    );

create table tblIPPorts (
        IPPort int not null,
       Changed bit default 1  not null,
       primary key (IPPort)
    );

create table tblKeyword (
        KeywordID INTEGER NOT NULL AUTO_INCREMENT,
       Keyword VARCHAR(255),
       primary key (KeywordID)
    );

create table tblKHaus (
        KHausID int not null,
       KHausName VARCHAR(80),
       KHausStrasse VARCHAR(80),
       KHNr VARCHAR(10),
       KHPLZ VARCHAR(10),
       KHOrt VARCHAR(80),
       KHTelefon VARCHAR(50),
       KHFax VARCHAR(50),
       primary key (KHausID)
    );

create table tblLetzteID (
        Tabellenname VARCHAR(255) not null unique,
       LetzteID int,
       Changed bit default 1  not null,
       primary key (Tabellenname)
    );

create table tblLinkKeywordImage (
        Id INTEGER NOT NULL AUTO_INCREMENT,
       FKey_KeywordID INTEGER not null,
       FKey_ImageID INTEGER not null,
       primary key (Id)
    );

create table tblLocation (
        LocID int not null,
       Location VARCHAR(255),
       CurLocation VARCHAR(255),
       primary key (LocID)
    );

create table tblMed (
        MedID int not null,
       Medikament VARCHAR(255),
       MedArt VARCHAR(255),
       primary key (MedID)
    );

create table tblModalities (
        ModID int not null,
       Modality VARCHAR(255),
       primary key (ModID)
    );

create table `tblPatienten` (
        PATID int not null unique,
       PATID1 VARCHAR(80) not null,
       PATID1Trans VARCHAR(25),
       PATID2 VARCHAR(255),
       PATID2Trans VARCHAR(25),
       PATNachname VARCHAR(150) not null,
       PATNachnameTrans VARCHAR(55),
       PATVorname VARCHAR(150),
       PATVornameTrans VARCHAR(35),
       PAT2Vorname VARCHAR(150),
       PAT2VornameTrans VARCHAR(30),
       PATGebName VARCHAR(50),
       PATGebNameTrans VARCHAR(55),
       PATGebDatum datetime,
       PATGebDatumTrans VARCHAR(30),
       PATGeschlecht VARCHAR(10),
       PATGeschlechtTrans VARCHAR(2),
       PATGroesse int,
       PATGewicht float,
       PATAddress VARCHAR(255),
       PATZusatz VARCHAR(50),
       PATSonstiges1 VARCHAR(100),
       PATSonstiges2 VARCHAR(100),
       PATDSStatus bit,
       PATStatus VARCHAR(30),
       PATNeu bit,
       PATSozVersNr VARCHAR(30),
       PATRasse int,
       FKeyKVID VARCHAR(30),
       FKeyAufenthaltsortID int,
       PATNationalitaet VARCHAR(20),
       TeachingCase int,
       FKeyPATID int,
       Changed bit default 1  not null,
       KKasse bit,
       PATArbeitgeber VARCHAR(255),
       VKDatum VARCHAR(10),
       Datum datetime,
       FKeyAllID int,
       FKeyRiskID int,
       FKeyMedID int,
       Kasse VARCHAR(255),
       PATStatusZusatz VARCHAR(10),
       KartenNr VARCHAR(20),
       Phone VARCHAR(20),
       Email VARCHAR(30),
       ZipCode VARCHAR(15),
       Deleted int default 0 ,
       PATStrasse VARCHAR(50),
       PATWohnort VARCHAR(50),
       PATPLZ VARCHAR(50),
       FKeyPayerID int,
       FKeyUeberweiserID int,
       PolicyGroup VARCHAR(255),
       PolicyNumber VARCHAR(255),
       primary key (PATID)
    );

create table tblPayer (
        PayerID int not null,
       Name VARCHAR(255),
       StreetAddress VARCHAR(255),
       State VARCHAR(255),
       ZipCode VARCHAR(255),
       Email VARCHAR(255),
       Phone VARCHAR(255),
       City VARCHAR(255),
       Fax VARCHAR(255),
       primary key (PayerID)
    );

create table `tblRadiologist` (
        RadID int NOT NULL AUTO_INCREMENT,
       Radiologist VARCHAR(80) not null,
       RadPhone VARCHAR(50),
       RadFax VARCHAR(50),
       RadEmail VARCHAR(50),
       RadStreet VARCHAR(50),
       RadCity VARCHAR(50),
       RadZip VARCHAR(50),
       FKeyUserID int,
       FKeyUserID_OLD int,
       primary key (RadID)
    );

create table `tblRisk` (
        RiskID int not null,
       RisikoName VARCHAR(80),
       primary key (RiskID)
    );

create table `tblSatzFrag` (
        FragID int not null,
       Fragment VARCHAR(255),
       primary key (FragID)
    );

create table tblSeries (
        SeriesID int not null,
       FKeyStudyID int not null,
       SeriesUID VARCHAR(100) not null,
       SeriesCBA VARCHAR(50),
       SeriesNr int,
       Changed bit default 1  not null,
       FKeyModalityID INTEGER,
       primary key (SeriesID)
    );

create table tblSetting (
        SettingID INTEGER NOT NULL AUTO_INCREMENT,
       FK_UserID INTEGER,
       SettingName VARCHAR(255),
       SettingValue VARCHAR(255),
       primary key (SettingID)
    );

create table tblStation (
        StationID int not null,
       StationName VARCHAR(255),
       Stockwerk VARCHAR(10),
       Fluegel VARCHAR(20),
       Zimmer VARCHAR(10),
       Betten VARCHAR(10),
       StationKue VARCHAR(10),
       primary key (StationID)
    );

create table tblStatus (
        StatusID int not null,
       StatusName VARCHAR(20),
       Type tinyint,
       Color VARCHAR(10),
       primary key (StatusID)
    );

create table tblStudies (
        StudyID int not null,
       Ver BINARY(8),
       FKeyPATID int not null,
       FKeyArchiveID1 int,
       StudyDirectory1 VARCHAR(50),
       FKeyDevTypeID1 int,
       FKeyDevNameID1 int,
       FKeyArchiveID2 int,
       StudyDirectory2 VARCHAR(20),
       FKeyDevTypeID2 int,
       FKeyDevNameID2 int,
       StudyDate datetime,
       StudyTime datetime,
       FKeyBodypartID int,
       FKeyUeberweiserID int,
       FKeyModID int,
       FKeyAccessionID int,
       FKeyStatusID2 int,
       KeyStudy bit default 0  not null,
       StudyDescription VARCHAR(255),
       StudyUID VARCHAR(100) not null,
       StudyNr int,
       SOPClassUID VARCHAR(80) default '1.2.840.10008.5.1.4.1.1.2'  not null,
       SOPInstanceUID VARCHAR(80),
       IsNewMessage bit default 0 ,
       StudyExamCode VARCHAR(255),
       SiteMirrored bit default 0  not null,
       SendAET VARCHAR(100) default 'Unknown'  not null,
       FKeyRep1ID int,
       Department VARCHAR(20),
       Hos_Priv int,
       Office_Hrs int,
       In_Out int,
       RegisterDateTime datetime,
       Closed bit default 0 ,
       AccessionNumber VARCHAR(50),
       PatientType VARCHAR(3),
       Statim tinyint,
       FKeyStatusID int,
       AdditionalField1 VARCHAR(255),
       AdditionalField2 VARCHAR(255),
       Success bit,
       primary key (StudyID)
    );

create table tblTermine (
        TerminID int NOT NULL AUTO_INCREMENT,
       Ver BINARY(8),
       FKeyPATID int not null,
       FKeyAETID int not null,
       TerminDatum datetime not null,
       TerminZeit datetime not null,
       TerminBodypart VARCHAR(50),
       TerminSonstiges VARCHAR(255),
       TerminUeberweiser VARCHAR(255),
       ReferringPhysicianID VARCHAR(50),
       TerminUeberweiserTelefon VARCHAR(30),
       Changed bit default 1  not null,
       AccessionNumber VARCHAR(255),
       PATSize VARCHAR(255),
       PATWeight VARCHAR(255),
       PATAddress VARCHAR(255),
       MedicalAlerts VARCHAR(255),
       ContrastAllergies VARCHAR(255),
       PregnancyStatus VARCHAR(255),
       StudyInstanceUID VARCHAR(255),
       RequestingPhysician VARCHAR(255),
       RequestingService VARCHAR(255),
       AdmissionID VARCHAR(255),
       SpecialNeeds VARCHAR(255),
       CurrentPatientLocation VARCHAR(255),
       PatientInstitutionResidence VARCHAR(255),
       PatientState VARCHAR(255),
       RequestedContrastAgent VARCHAR(255),
       PreMedication VARCHAR(255),
       RequestedProcedureID VARCHAR(16),
       RequestedProcedurePriority VARCHAR(16),
       RequestedProcedureDescription VARCHAR(64),
       ScheduledProcedureStepID VARCHAR(16),
       ScheduledPerformingPhysicianName VARCHAR(255),
       ScheduledProcedureStepDescription VARCHAR(64),
       RPCS_CodeValue VARCHAR(50),
       RPCS_CodingSchemeDesignator VARCHAR(50),
       RPCS_CodeMeaning VARCHAR(50),
       SPCS_CodeValue VARCHAR(50),
       SPCS_CodingSchemeDesignator VARCHAR(50),
       SPCS_CodeMeaning VARCHAR(50),
       TerminDauer int,
       TerminStatus VARCHAR(255),
       TerminNotfall bit default 0  not null,
       TerminExamCode VARCHAR(255),
       StudyDescription VARCHAR(100),
       Modality VARCHAR(10),
       Accepted bit default 0 ,
       FK_ProcID int,
       StepTerminID int,
       FK_StatusID int,
       TerminZeitEnd datetime,
       ScheduledProcedureStepDescriptionTrans VARCHAR(255),
       StudyDescriptionTrans VARCHAR(255),
       TerminBodypartTrans VARCHAR(255),
       primary key (TerminID)
    );

create table tblUeberweiser (
        UeberweiserID int not null unique,
       UeberweiserName VARCHAR(255) not null,
       UeberweiserAdresse VARCHAR(255),
       UeberweiserTelefon VARCHAR(255),
       Ris bit default 0  not null,
       Changed bit default 1  not null,
       Code VARCHAR(50),
       FK_UeberweiserTypeID int,
       Discount decimal,
       Email VARCHAR(50),
       City VARCHAR(255),
       Degree VARCHAR(255),
       Fax VARCHAR(255),
       FirstName VARCHAR(255),
       LastName VARCHAR(255),
       State VARCHAR(255),
       ZipCode VARCHAR(255),
       primary key (UeberweiserID)
    );

create table tblUntAttr (
        UntAttrID int not null,
       UntersAttribut VARCHAR(255),
       primary key (UntAttrID)
    );

create table tblUntersuchung (
        UntID int not null,
       FKeyPATID1 int,
       LTetanus datetime,
       VUnters VARCHAR(255),
       VUntersDatum datetime,
       AbgBehand bit,
       AbgBehandlDatum datetime,
       Bemerkungen VARCHAR(255),
       BemerkDatum datetime,
       UntBodypart VARCHAR(255),
       Unters bit,
       UntMod VARCHAR(20),
       UntAllergie VARCHAR(80),
       UntRisiko VARCHAR(80),
       UntMed VARCHAR(80),
       MedStck int,
       MedWann VARCHAR(80),
       FKDiagID VARCHAR(10),
       DiagSeite VARCHAR(10),
       DiagSicher VARCHAR(10),
       DiagFrei VARCHAR(255),
       primary key (UntID)
    );

create table alm_tbl_document_changes (
        DocumentChangesID int NOT NULL AUTO_INCREMENT,
       FK_DocumentID int,
       ChangeDate datetime,
       FK_ChangedByUserID int,
       primary key (DocumentChangesID)
    );

create table alm_tbl_document_type (
        DocumentTypeID int NOT NULL AUTO_INCREMENT,
       DocumentTypeName VARCHAR(100),
       primary key (DocumentTypeID)
    );

create table alm_tbl_document (
        DocumentID int NOT NULL AUTO_INCREMENT,
       DocumentTitle VARCHAR(100),
       DocumentCreatedDate datetime,
       FK_CreatedByUserID int,
       FK_SignedByUserID int,
       FK_DocumentTypeID int,
       FK_CH_ProductID int,
       Version VARCHAR(100),
       `Module` VARCHAR(100),
       FileName VARCHAR(100),
       IsTemplate tinyint,
       primary key (DocumentID)
    );

create table alm_tbl_text_entry_type (
        TextEntryTypeID int NOT NULL AUTO_INCREMENT,
       TextEntryTypeName VARCHAR(100),
       primary key (TextEntryTypeID)
    );

create table alm_tbl_text_entry (
        TextEntryID int not null,
       InnerText VARCHAR(100),
       FK_EnteredByUserID int,
       FK_ResponsibleUserID int,
       FK_DocumentID int,
       FK_TextEntryTypeID int,
       FilePath VARCHAR(100),
       FK_ParentTextEntryID int,
       LastUpdated datetime,
       FK_PM_DocumentFolderID int,
       FK_CustomerID int,
       FK_ToDo_ListID INTEGER,
       Extension VARCHAR(255),
       InnerBytes LONGBLOB,
       primary key (TextEntryID)
    );

create table ch_tbl_customer_type (
        CustomerTypeID int NOT NULL AUTO_INCREMENT,
       TypeName VARCHAR(100),
       primary key (CustomerTypeID)
    );

create table ch_tbl_customer (
        CustomerID int not null,
       FirstName VARCHAR(100),
       LastName VARCHAR(100),
       Location VARCHAR(100),
       Phone VARCHAR(100),
       KeyWords VARCHAR(100),
       TimeZoneID VARCHAR(100),
       Notes VARCHAR(255),
       MobilePhone VARCHAR(100),
       Street VARCHAR(100),
       ZipCode VARCHAR(100),
       Country VARCHAR(100),
       InstitutionName VARCHAR(100),
       Fax VARCHAR(100),
       HasContract tinyint,
       ServiceInfo VARCHAR(100),
       PMS VARCHAR(100),
       FK_UserGroupID int,
       WebSite VARCHAR(255),
       Title VARCHAR(255),
       EMail VARCHAR(255),
       MiddleName VARCHAR(255),
       FK_Status1ID INTEGER,
       FK_Status2ID INTEGER,
       FK_PraxisID INTEGER,
       FK_CustomerTypeID INTEGER,
       InCallWorklist TINYINT UNSIGNED,
       Salutation VARCHAR(255),
       ContactPerson VARCHAR(255),
       Speciality VARCHAR(255),
       primary key (CustomerID)
    );

create table ch_tbl_event_type (
        EventTypeID int NOT NULL AUTO_INCREMENT,
       EventTypeName VARCHAR(100),
       primary key (EventTypeID)
    );

create table ch_tbl_task (
        TaskID int not null,
       AllDay tinyint,
       Description VARCHAR(100),
       TaskEnd datetime,
       TaskStart datetime,
       `Label` smallint,
       Location VARCHAR(100),
       ResourceID int,
       Status smallint,
       Subject VARCHAR(100),
       Type VARCHAR(100),
       FK_ServiceCallID int,
       ReminderInfo VARCHAR(100),
       TaskGUID VARCHAR(100),
       FK_LeadID int,
       ShowOnScheduler bit,
       FK_ProjectID INTEGER,
       FK_ParentTaskID INTEGER,
       primary key (TaskID)
    );

create table ch_tbl_todo_list (
        ToDoListID int NOT NULL AUTO_INCREMENT,
       Description VARCHAR(100),
       FK_ServiceEventID int,
       Closed tinyint,
       TaskDueDate datetime,
       FK_ToDoListTypeID INTEGER,
       FK_ParentToDoListID INTEGER,
       FK_UserID INTEGER,
       MinutesWorked DECIMAL(19,5),
       MinutesPlanned DECIMAL(19,5),
       TaskStartDate DATETIME(6),
       Priority INTEGER,
       FK_CustomerID INTEGER,
       primary key (ToDoListID)
    );

create table ch_tbl_user_group (
        UserGroupID int NOT NULL AUTO_INCREMENT,
       UserGroupName VARCHAR(100),
       UserGroupType tinyint,
       primary key (UserGroupID)
    );

create table ch_tbl_version (
        VersionID int NOT NULL AUTO_INCREMENT,
       VersionNumber VARCHAR(100),
       FK_ProductID int,
       primary key (VersionID)
    );

create table CH_TBL_CALL_PROTOCOL (
        CallProtocolID INTEGER NOT NULL AUTO_INCREMENT,
       CallDate DATETIME(6),
       FK_CallingUserID INTEGER,
       FK_CallResultID INTEGER,
       FK_CustomerID INTEGER,
       FK_ProtocolFileID INTEGER,
       IncludeInCount TINYINT(1),
       ProtocolText VARCHAR(255),
       primary key (CallProtocolID)
    );

create table CH_TBL_CALL_QUICK_BTN (
        ButtonID INTEGER NOT NULL AUTO_INCREMENT,
       Caption VARCHAR(255),
       Content VARCHAR(255),
       primary key (ButtonID)
    );

create table CH_TBL_CALL_RESULT (
        CallResultID INTEGER NOT NULL AUTO_INCREMENT,
       CallResultName VARCHAR(255),
       primary key (CallResultID)
    );

create table CH_TBL_CALL_WORKLIST (
        CallWorklistID INTEGER NOT NULL AUTO_INCREMENT,
       FK_CustomerID INTEGER,
       ScheduledDate DATETIME(6),
       FK_UserID INTEGER,
       IsDone TINYINT(1),
       Level INTEGER,
       IsAlarm TINYINT(1),
       primary key (CallWorklistID)
    );

create table CH_TBL_CUSTOMER_DATASHEET (
        CustomerDataSheetID INTEGER NOT NULL AUTO_INCREMENT,
       FK_CustomerID INTEGER,
       Xraytype INTEGER,
       Xraymake VARCHAR(255),
       DeviceType INTEGER,
       Devicemake VARCHAR(255),
       PMS VARCHAR(255),
       Imagecapturesw INTEGER,
       Othersw VARCHAR(255),
       Pacs VARCHAR(255),
       Generator INTEGER,
       OtherGenerator VARCHAR(255),
       ConstancyTest INTEGER,
       Technician VARCHAR(255),
       FirstCall DATETIME(6),
       SecondCall DATETIME(6),
       InfoSent TINYINT(1),
       InfoSentDate DATETIME(6),
       Demo TINYINT(1),
       OfferNumber VARCHAR(255),
       Offer TINYINT(1),
       Comments VARCHAR(255),
       Speciality INTEGER,
       IsVETManager TINYINT(1),
       primary key (CustomerDataSheetID)
    );

create table CH_TBL_HOWTO (
        HowToID INTEGER NOT NULL AUTO_INCREMENT,
       Title VARCHAR(255),
       FK_TextEntryID INTEGER,
       FK_TextEntryID_Solution INTEGER,
       FK_ProductID INTEGER,
       DateCreated DATETIME(6),
       primary key (HowToID)
    );

create table CH_TBL_NOTIFICATION (
        ID INTEGER NOT NULL AUTO_INCREMENT,
       FK_NotificationForUserName VARCHAR(255),
       FK_ServiceCallID INTEGER,
       primary key (ID)
    );

create table CH_TBL_SETTING (
        ID INTEGER NOT NULL AUTO_INCREMENT,
       SettingName VARCHAR(255),
       `Value` VARCHAR(255),
       FK_UserID INTEGER,
       primary key (ID)
    );

create table CH_TBL_CALL_HISTORY (
        ID INTEGER NOT NULL AUTO_INCREMENT,
       FK_UserID INTEGER,
       FK_CustomerID INTEGER,
       FK_Status1ID INTEGER,
       FK_Status2ID INTEGER,
       FK_CallResultID INTEGER,
       CallDate DATETIME(6),
       Note VARCHAR(255),
       primary key (ID)
    );

create table CH_TBL_CUSTOMER_STATUS (
        CustomerStatusID INTEGER NOT NULL AUTO_INCREMENT,
       StatusDescription VARCHAR(255),
       StatusType INTEGER,
       primary key (CustomerStatusID)
    );

create table CH_TBL_LINK_CUSTOMER_CUSTOMER (
        ID INTEGER NOT NULL AUTO_INCREMENT,
       FK_ChildCustomerID INTEGER,
       FK_ParentCustomerID INTEGER,
       primary key (ID)
    );

create table CH_TBL_MAIL_HISTORY (
        MailingHistoryID INTEGER NOT NULL AUTO_INCREMENT,
       FK_CustomerID INTEGER,
       DateMailed DATETIME(6),
       primary key (MailingHistoryID)
    );

create table CH_TBL_TODO_LIST_TYPE (
        ToDoListTypeID INTEGER not null,
       Description VARCHAR(255),
       primary key (ToDoListTypeID)
    );

create table CH_VIEW_CALLCOUNT (
        Id CHAR(36) not null,
       counted INTEGER,
       notcounted INTEGER,
       y INTEGER,
       m INTEGER,
       d INTEGER,
       Username VARCHAR(255) not null,
       primary key (Id)
    );

create table CH_VIEW_CALLS_INFO_COUNT (
        Id CHAR(36) not null,
       y INTEGER,
       m INTEGER,
       CallCount INTEGER,
       InfoCount INTEGER,
       d INTEGER,
       primary key (Id)
    );

create table CH_VIEW_GET_LAST_CALLS (
        CallProtocolID INTEGER not null,
       CallDate DATETIME(6),
       FK_CallingUserID INTEGER,
       FK_CallResultID INTEGER,
       FK_CustomerID INTEGER,
       FK_ProtocolFileID INTEGER,
       IncludeInCount TINYINT(1),
       ProtocolText VARCHAR(255),
       CustomerName VARCHAR(255),
       primary key (CallProtocolID)
    );

create table CH_VIEW_LEAD_STATS (
        Id CHAR(36) not null,
       InstitutionName VARCHAR(255),
       ProductName VARCHAR(255),
       StatusName VARCHAR(255),
       UserGroupName VARCHAR(255),
       OpenDate DATETIME(6),
       LeadID INTEGER not null,
       OrderInCombo TINYINT UNSIGNED,
       FK_UserGroupID INTEGER,
       primary key (Id)
    );

create table CH_VIEW_MAILING_LIST (
        CustomerID INTEGER not null,
       FirstName VARCHAR(255),
       LastName VARCHAR(255),
       Phone VARCHAR(255),
       Notes VARCHAR(255),
       Street VARCHAR(255),
       ZipCode VARCHAR(255),
       Country VARCHAR(255),
       Title VARCHAR(255),
       FK_Status2ID INTEGER,
       Location VARCHAR(255),
       primary key (CustomerID)
    );

create table CH_VIEW_PRODUCTS_CUSTOMERS_BY_CALL (
        Id CHAR(36) not null,
       LastName VARCHAR(255),
       Location VARCHAR(255),
       ProductName VARCHAR(255),
       VersionNumber VARCHAR(255),
       ReasonName VARCHAR(255),
       primary key (Id)
    );

create table CH_VIEW_PRODUCTS_CUSTOMERS (
        Id CHAR(36) not null,
       ProductName VARCHAR(255),
       VersionNumber VARCHAR(255),
       NumberOfLicences INTEGER,
       CusrtomerWS_id VARCHAR(255),
       LastName VARCHAR(255),
       Location VARCHAR(255),
       ProductVersion VARCHAR(255),
       primary key (Id)
    );

create table CH_VW_CALL_WORKLIST (
        CallWorklistID INTEGER not null,
       ScheduledDate DATETIME(6),
       FK_CustomerID INTEGER,
       Phone VARCHAR(255),
       MobilePhone VARCHAR(255),
       CustomerName VARCHAR(255),
       IsDone TINYINT(1),
       FK_UserID INTEGER,
       FK_Status1ID INTEGER,
       FK_Status2ID INTEGER,
       FirstName VARCHAR(255),
       LastName VARCHAR(255),
       Title VARCHAR(255),
       Level INTEGER,
       IsAlarm TINYINT(1),
       FK_PraxisID INTEGER,
       FK_CustomerTypeID INTEGER,
       primary key (CallWorklistID)
    );

create table PM_TBL_DOCUMENT_FOLDER_DEF (
        DocumentFolderID INTEGER NOT NULL AUTO_INCREMENT,
       FolderName VARCHAR(255),
       OrderInWorkflow TINYINT UNSIGNED,
       Optional TINYINT(1),
       primary key (DocumentFolderID)
    );

create table PM_TBL_PROJECT_DOCUMENT_FOLDER (
        DocumentFolderID INTEGER NOT NULL AUTO_INCREMENT,
       DocumentFolderName VARCHAR(255),
       FK_ProjectID INTEGER,
       OrderInWorkflow TINYINT UNSIGNED,
       CreationDate DATETIME(6),
       ClosedDate DATETIME(6),
       FK_OwnerUserID INTEGER,
       Optional TINYINT(1),
       primary key (DocumentFolderID)
    );

create table PM_TBL_PROJECT (
        ProjectID INTEGER NOT NULL AUTO_INCREMENT,
       ProjectName VARCHAR(255),
       CreationDate DATETIME(6),
       FK_CreatedByUserID INTEGER,
       FK_CustomerID INTEGER,
       ClosedDate DATETIME(6),
       Closed TINYINT(1),
       FK_ProjectManager_UserID INTEGER,
       FK_NoteTextEntryID INTEGER,
       primary key (ProjectID)
    );

-- Ver stands in for SQL Server's rowversion: 8 bytes that change on every insert and update.
CREATE TRIGGER tblStudies_ver_insert BEFORE INSERT ON tblStudies FOR EACH ROW SET NEW.Ver = UNHEX(LPAD(HEX(UUID_SHORT()), 16, '0'));
CREATE TRIGGER tblStudies_ver_update BEFORE UPDATE ON tblStudies FOR EACH ROW SET NEW.Ver = UNHEX(LPAD(HEX(UUID_SHORT()), 16, '0'));
CREATE TRIGGER tblTermine_ver_insert BEFORE INSERT ON tblTermine FOR EACH ROW SET NEW.Ver = UNHEX(LPAD(HEX(UUID_SHORT()), 16, '0'));
CREATE TRIGGER tblTermine_ver_update BEFORE UPDATE ON tblTermine FOR EACH ROW SET NEW.Ver = UNHEX(LPAD(HEX(UUID_SHORT()), 16, '0'));
CREATE TRIGGER tblDocuments_ver_insert BEFORE INSERT ON tblDocuments FOR EACH ROW SET NEW.Ver = UNHEX(LPAD(HEX(UUID_SHORT()), 16, '0'));
CREATE TRIGGER tblDocuments_ver_update BEFORE UPDATE ON tblDocuments FOR EACH ROW SET NEW.Ver = UNHEX(LPAD(HEX(UUID_SHORT()), 16, '0'));

DELIMITER //

-- The next id of a table (the name as the server sends it: lower case, backticks for quoted tables);
-- tblLetzteID keeps the last one handed out.
CREATE PROCEDURE GetNewID(IN tableName VARCHAR(255))
BEGIN
  DECLARE tbl VARCHAR(255) DEFAULT REPLACE(tableName, '`', '');
  INSERT IGNORE INTO tblLetzteID (Tabellenname, LetzteID, Changed) VALUES (tbl, 0, 1);
  UPDATE tblLetzteID SET LetzteID = COALESCE(LetzteID, 0) + 1, Changed = 1 WHERE Tabellenname = tbl;
  SELECT LetzteID FROM tblLetzteID WHERE Tabellenname = tbl;
END //

-- The first time from fromDate on at which an AE title has slotWidth minutes free of bookings
-- (a booking without an end takes one slot), as year, month, day, hour, minute.
CREATE PROCEDURE GetNextFreeSlot(IN aetId INT, IN fromDate DATETIME, IN slotWidth INT)
BEGIN
  DECLARE slot DATETIME DEFAULT fromDate;
  DECLARE busyUntil DATETIME;
  slots: LOOP
    SELECT MAX(COALESCE(TerminZeitEnd, TerminZeit + INTERVAL slotWidth MINUTE)) INTO busyUntil
      FROM tblTermine
      WHERE FKeyAETID = aetId AND TerminZeit < slot + INTERVAL slotWidth MINUTE
        AND COALESCE(TerminZeitEnd, TerminZeit + INTERVAL slotWidth MINUTE) > slot;
    IF busyUntil IS NULL THEN
      LEAVE slots;
    END IF;
    SET slot = busyUntil;
  END LOOP slots;
  SELECT YEAR(slot) AS `year`, MONTH(slot) AS `month`, DAY(slot) AS `day`, HOUR(slot) AS `hour`, MINUTE(slot) AS `minute`;
END //

DELIMITER ;

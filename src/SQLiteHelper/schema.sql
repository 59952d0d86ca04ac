-- Schema of the program's database, run once when the file is created beside the exe.
CREATE TABLE settings (id INTEGER PRIMARY KEY AUTOINCREMENT, setting_key TEXT, setting_value TEXT);
CREATE TABLE software_settings (Soft_Version TEXT, Soft_Update_Date TEXT, Signature_version TEXT, Signature_update_Date TEXT, Toolfreeno TEXT, sign_web_id TEXT);
CREATE TABLE Schedule_Details (Sc_Id INTEGER PRIMARY KEY AUTOINCREMENT, opr_type TEXT, opr_start_time TEXT, opr_day TEXT, Scan_type TEXT, Schedule_Name TEXT, Schdl_date TEXT, status INTEGER DEFAULT 0);
CREATE TABLE setting_logs (Createdon TEXT, Type TEXT);
CREATE TABLE LogDetails (id INTEGER PRIMARY KEY AUTOINCREMENT, Type TEXT, LogEntry TEXT, Date TEXT, virus TEXT, TimeElapsed TEXT, registry TEXT, malware TEXT, cleansystem TEXT, privacycleaner TEXT, pcoptimizer TEXT, browsersecurity TEXT);
CREATE TABLE Error_Details (id INTEGER PRIMARY KEY AUTOINCREMENT, reg_id TEXT, Name TEXT, Root TEXT, key TEXT, value TEXT, extract TEXT, data TEXT, createdon TEXT, errortype TEXT);
CREATE TABLE Error_Details_logs (id INTEGER PRIMARY KEY AUTOINCREMENT, reg_id TEXT, Name TEXT, Root TEXT, key TEXT, value TEXT, extract TEXT, data TEXT, createdon TEXT, errortype TEXT);
CREATE TABLE Virus_delete_logs (File_Name TEXT, File_location TEXT, Delete_date TEXT, Scan_type TEXT);
CREATE TABLE unhandlefiles (createddate TEXT, path TEXT);
CREATE TABLE Activation (id INTEGER, Install_date TEXT, Program_Name TEXT, Code TEXT, Expiry_Date TEXT, Status TEXT, valid_days TEXT, Email TEXT, Is_Track TEXT, Name TEXT, Contact_no TEXT);
CREATE TABLE down_file (filename TEXT, records TEXT, status INTEGER DEFAULT 0);
CREATE TABLE Anti_Events (Event_title TEXT, Event_Desc TEXT, Category TEXT, Event_Date TEXT, Isshow TEXT, Ws_Event_id TEXT);
CREATE TABLE user_details (id INTEGER PRIMARY KEY AUTOINCREMENT, password TEXT);
CREATE TABLE signatures (id INTEGER PRIMARY KEY, Name TEXT, key TEXT, value TEXT);
CREATE TABLE templogs (createdon TEXT);
CREATE TABLE registrylog (createdon TEXT);
CREATE TABLE quarantine_logs (created_on TEXT);
INSERT INTO settings (setting_key, setting_value) VALUES
 ('Enable_Protection', 'True'), ('Password_Protect', 'False'), ('System_Startup', 'True'), ('Idle_Scan', 'True'),
 ('Compress_Scan', 'True'), ('RootKit_Scan', 'False'), ('Software_Not_Version', 'True'), ('IsEvent', 'True'),
 ('Email_Notification', 'True'), ('Audio_Notification', 'True'), ('Window_Default_Sound', 'False'), ('Report_Day_Bool', 'True'),
 ('Report_Size_Bool', 'True'), ('Store_Report_Time', '1 Month'), ('Store_Report_Size', '5 mb'), ('Quarantine_Qday_Bool', 'True'),
 ('Quarantine_Qsize_Bool', 'True'), ('Quarantine_Qtimeval', '1 Month'), ('Quarantine_Qsizeval', '5 mb'), ('Real_Scan', 'True'),
 ('Removal_Drive_Scan', 'FullScan'), ('Scan_Priority', ''), ('Autoupdate_Signature', 'Is_Autoset'), ('Log_Non_Critical', 'False');
INSERT INTO software_settings (Soft_Version, Soft_Update_Date, Signature_version, Signature_update_Date, Toolfreeno, sign_web_id)
 VALUES ('1', datetime('now', 'localtime'), '1', datetime('now', 'localtime'), '1-800-555-0100', '0');
INSERT INTO user_details (password) VALUES ('');

-- Stand-in for the host's channel database (an Access file, hcwChanDB_5.mdb, on Windows): the
-- tables and columns that ChannelEditor, schedtv7 and the DataModel stand-in use, as an SQLite
-- file. Integer columns are INT so that Mono.Data.Sqlite returns Int32.
CREATE TABLE hcwServices (id INT PRIMARY KEY, service_type INT, auxiliary_data INT, freq_actual INT);
CREATE TABLE hcwChannels (id INT PRIMARY KEY, service_id INT, preferred_number INT, preferred_name TEXT);
CREATE TABLE hcwScheduledRecording (ID INT PRIMARY KEY, CHANNEL INT, RECORDING_NAME TEXT, STATUS INT,
  REASON INT, PRE_PADDING INT, POST_PADDING INT, START_TIME DATETIME, END_TIME DATETIME, CONVERSION INT,
  RECURRENCE_PARENT_ID INT, QUALITY INT, AT_COMPLETION INT);
CREATE TABLE hcwRecurringRecording (ID INT PRIMARY KEY, CHANNEL INT);

-- service_type: 1 TV, 25 HD TV, 2 radio; auxiliary_data: 1 TV, 2 radio (Global.aux_data)
INSERT INTO hcwServices VALUES (101, 1, 1, 538000);
INSERT INTO hcwServices VALUES (102, 1, 1, 570000);
INSERT INTO hcwServices VALUES (103, 25, 1, 570000);
INSERT INTO hcwServices VALUES (104, 1, 1, 570000);
INSERT INTO hcwServices VALUES (105, 1, 1, 602000);
INSERT INTO hcwServices VALUES (106, 2, 2, 538000);
INSERT INTO hcwServices VALUES (107, 2, 2, 602000);
INSERT INTO hcwServices VALUES (108, 2, 2, 602000);

INSERT INTO hcwChannels VALUES (1, 101, 1, 'Das Erste');
INSERT INTO hcwChannels VALUES (2, 102, 2, 'ZDF');
INSERT INTO hcwChannels VALUES (3, 103, 3, 'ZDF');
INSERT INTO hcwChannels VALUES (4, 104, 4, '3sat');
INSERT INTO hcwChannels VALUES (5, 105, 5, 'arte');
INSERT INTO hcwChannels VALUES (6, 106, 10, 'Deutschlandfunk');
INSERT INTO hcwChannels VALUES (7, 107, 11, 'Radio Eins, Berlin');
INSERT INTO hcwChannels VALUES (8, 108, 12, 'Bayern 3');

INSERT INTO hcwScheduledRecording VALUES (1, 2, 'News', 0, 0, 0, 0, '2030-01-15 19:00:00', '2030-01-15 19:15:00', 0, 0, 0, 0);
INSERT INTO hcwRecurringRecording VALUES (1, 10);

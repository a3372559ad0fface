-- Stand-in for the game server's hive database (MySQL/MariaDB): only the tables and columns
-- that the monitor's query reads, with a few players. Load with: mysql -u root < stubs/hive.sql
CREATE DATABASE IF NOT EXISTS hive;
USE hive;
CREATE USER IF NOT EXISTS 'monitor'@'localhost' IDENTIFIED BY 'monitor';
GRANT SELECT ON hive.* TO 'monitor'@'localhost';
DROP TABLE IF EXISTS survivor, profile;
CREATE TABLE profile (unique_id VARCHAR(128) PRIMARY KEY, name VARCHAR(64) NOT NULL);
CREATE TABLE survivor (
  id INT AUTO_INCREMENT PRIMARY KEY,
  unique_id VARCHAR(128) NOT NULL,
  worldspace VARCHAR(128) NOT NULL DEFAULT '[]',
  inventory TEXT,
  backpack TEXT,
  is_dead TINYINT NOT NULL DEFAULT 0
);
INSERT INTO profile VALUES ('1001', 'Alice'), ('1002', 'Bob'), ('1003', 'Carol'), ('1004', 'Dave');
INSERT INTO survivor (unique_id, worldspace, inventory, backpack, is_dead) VALUES
  ('1001', '[90,[5000,1000,0.5]]', '[["M4A1","ItemMap"],["ItemBandage","30Rnd_556x45_Stanag"]]', '["PatrolPack",[["ItemWaterbottle"],[1]]]', 0),
  ('1002', '[180,[12000,8000,0]]', '[["Makarov"],["ItemBandage"]]', '["",[[],[]]]', 0),
  ('1003', '[0,[3000,3000,0]]', '[["AK_47_M"],["ItemMorphine"]]', '[]', 1),
  ('1004', '[]', '[]', '[]', 0);

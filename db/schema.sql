-- Service-log database: one row per logged call, written by DAL through the two procedures.
CREATE DATABASE IF NOT EXISTS hospital_service_log;
USE hospital_service_log;

CREATE TABLE IF NOT EXISTS ServiceLog (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    RequestUri VARCHAR(2048),
    RequestMessage LONGTEXT,
    ResMessage LONGTEXT,
    CreatedOn DATETIME DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //

CREATE OR REPLACE PROCEDURE sp_TPA_InsertServiceLog(IN RequestUri VARCHAR(2048), IN RequestMessage LONGTEXT)
BEGIN
    INSERT INTO ServiceLog (RequestUri, RequestMessage) VALUES (RequestUri, RequestMessage);
    SELECT LAST_INSERT_ID();
END //

CREATE OR REPLACE PROCEDURE SP_UpdateLogs(IN Id INT, IN ResMessage LONGTEXT)
BEGIN
    UPDATE ServiceLog SET ServiceLog.ResMessage = ResMessage WHERE ServiceLog.Id = Id;
END //

DELIMITER ;

CREATE USER IF NOT EXISTS 'hospital_service'@'127.0.0.1' IDENTIFIED BY 'hospital_service';
GRANT SELECT, EXECUTE ON hospital_service_log.* TO 'hospital_service'@'127.0.0.1';

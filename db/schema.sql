-- Syvitor schema: one table TB<ENTITY> per entity class of 002_BusinessRules, one column per attribute.

CREATE TABLE TBBOM (
  ID varchar PRIMARY KEY,
  CODE varchar,
  NAME varchar,
  JGCOST double precision,
  JGPRICE double precision,
  REMARK varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar
);
CREATE TABLE TBBOMLINE (
  ID varchar PRIMARY KEY,
  BOMID varchar,
  LINE integer,
  MATERIELID varchar,
  QUANTITY double precision,
  PERCENT varchar,
  UNITID varchar,
  FLAG varchar,
  DEFAULTUSE varchar
);
CREATE TABLE TBCATALOG (
  ID varchar PRIMARY KEY,
  NAME varchar,
  "order" integer,
  FLAG varchar
);
CREATE TABLE TBCHECKTICKET (
  ID varchar PRIMARY KEY,
  CODE varchar,
  LINEID varchar,
  BOMCODE varchar,
  QUANTITY integer,
  INSTRUCTIONID varchar,
  PERIOD varchar,
  CHECKDATE timestamp,
  CHECKVALUE1 varchar,
  CHECKOPERATER1 varchar,
  CHECKVALUE2 varchar,
  CHECKOPERATER2 varchar,
  CHECKVALUE3 varchar,
  CHECKOPERATER3 varchar,
  BOXS integer,
  BOXUNIT integer,
  OTHER integer,
  TODAYOUT varchar,
  INDATE timestamp,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  FLAG varchar,
  REMARK varchar,
  ORDERHEADID varchar,
  CHECKDATE1 timestamp,
  CHECKDATE2 timestamp,
  CHECKDATE3 timestamp,
  INPRICE double precision
);
CREATE TABLE TBCONFIG (
  ID varchar PRIMARY KEY,
  COMPANYNAME varchar,
  USERDATE varchar,
  AUTHOR varchar,
  ISFIRST varchar,
  PRINTCOUNT integer
);
CREATE TABLE TBCUSTOM (
  ID varchar PRIMARY KEY,
  CODE varchar,
  NAME varchar,
  LINKMAN varchar,
  TELEPHONE varchar,
  ADDRESS varchar,
  FLAG varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar
);
CREATE TABLE TBDELIVERTICKET (
  ID varchar PRIMARY KEY,
  CODE varchar,
  CUSTOMID varchar,
  DELIVERDATE timestamp,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  FLAG varchar,
  REMARK varchar
);
CREATE TABLE TBDELIVERTICKETLINE (
  ID varchar PRIMARY KEY,
  DELIVERTICKETID varchar,
  LINE integer,
  ORDERHEADID varchar,
  BOMCODE varchar,
  BOMNAME varchar,
  BOXS integer,
  UNITID varchar,
  QUANTITY integer
);
CREATE TABLE TBIDGENERATE (
  TABLENAME varchar PRIMARY KEY,
  BEGINID integer,
  IDDATE timestamp
);
CREATE TABLE TBINSTRUCTION (
  ID varchar PRIMARY KEY,
  SERIALNO varchar,
  LINE integer,
  LINEID varchar,
  GONGDANNO varchar,
  FROMDATE timestamp,
  ENDDATE timestamp,
  INSERTOPERATER varchar,
  INSERTDATE timestamp,
  REMARK varchar,
  FLAG varchar,
  COMPLETEDATE timestamp,
  ORDERHEADID varchar
);
CREATE TABLE TBINSTRUCTIONLINE (
  ID varchar PRIMARY KEY,
  ORDERID varchar,
  INSTRUCTIONID varchar,
  LINE integer,
  QUANTITY integer,
  JGCOST double precision,
  JGPRICE double precision,
  UNITID varchar,
  BOMCODE varchar,
  ORDERHEADID varchar
);
CREATE TABLE TBINSTRUCTIONLINEDET (
  ID varchar PRIMARY KEY,
  INSTRUCTIONLINEID varchar,
  LINE integer,
  MATERIELID varchar,
  UNITQUANTITY double precision,
  UNITID varchar,
  QUANTITY double precision,
  ACTUALQUANTITY double precision,
  OVERTAKE double precision,
  RETURNQUANTITY double precision
);
CREATE TABLE TBINVENTORY (
  ID varchar PRIMARY KEY,
  LOCATIONID varchar,
  WAREHOUSEID varchar,
  MATERIELID varchar,
  QUANTITY double precision,
  UNITCOST double precision
);
CREATE TABLE TBLINE (
  ID varchar PRIMARY KEY,
  CODE varchar,
  NAME varchar,
  MASTER varchar,
  REMARK varchar,
  FLAG varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar
);
CREATE TABLE TBLOCATION (
  ID varchar PRIMARY KEY,
  CODE varchar,
  NAME varchar,
  WAREHOUSEID varchar,
  REMARK varchar,
  FLAG varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar
);
CREATE TABLE TBMATERIEL (
  ID varchar PRIMARY KEY,
  DESCRIPTION varchar,
  CATALOGID varchar,
  CODE varchar,
  SPEC varchar,
  UNIT varchar,
  COST double precision,
  LOCATIONID varchar,
  FLAG varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar
);
CREATE TABLE TBMATERIELCATALOG (
  ID varchar PRIMARY KEY,
  NAME varchar,
  FLAG varchar
);
CREATE TABLE TBMATERIELLOCATION (
  ID varchar PRIMARY KEY,
  MATERIELID varchar,
  LOCATIONID varchar,
  "order" integer
);
CREATE TABLE TBORDER (
  ID varchar PRIMARY KEY,
  ORDERHEADID varchar,
  BOMID varchar,
  BOMCODE varchar,
  BOMNAME varchar,
  JGCOST double precision,
  JGPRICE double precision,
  DELIDATE timestamp,
  SHIPDATE timestamp,
  UNITID varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  REMARK varchar,
  QUANTITY integer,
  FLAG varchar,
  COMPLETEQUANTITY integer,
  UNITJGCOST double precision,
  UNITJGPRICE double precision
);
CREATE TABLE TBORDERHEAD (
  ID varchar PRIMARY KEY,
  CODE varchar,
  CUSTOMID varchar,
  REMARK varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  FLAG varchar
);
CREATE TABLE TBORDERLINE (
  ID varchar PRIMARY KEY,
  ORDERID varchar,
  LINE integer,
  MID varchar,
  QUANTITY double precision,
  UNITQUANTITY double precision,
  UNITID varchar
);
CREATE TABLE TBOVERTAKE (
  ID varchar PRIMARY KEY,
  CUSTOMID varchar,
  LINEID varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  FLAG varchar,
  CODE varchar,
  REMARK varchar
);
CREATE TABLE TBOVERTAKELINE (
  ID varchar PRIMARY KEY,
  OVERTAKEID varchar,
  LINE integer,
  MATERIELID varchar,
  UNITID varchar,
  OVERTAKEQUANTITY double precision,
  OVERTAKEPERCENT double precision,
  STRUCTIONID varchar,
  RECEIVETICKETQUANTITY double precision,
  RECEIVETICKETAMOUNT double precision,
  FLAG varchar,
  INSTRUCTIONLINEDETID varchar,
  INSTRUCTIONLINEDETQUANTITY double precision
);
CREATE TABLE TBPTRANSHEAD (
  ID varchar PRIMARY KEY,
  TRANSTYPE varchar,
  REFERENCE varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  CUSTOMID varchar
);
CREATE TABLE TBPTRANSLINE (
  ID varchar PRIMARY KEY,
  TRANSHEADID varchar,
  LINE integer,
  PRODUCT varchar,
  QUANTITY integer
);
CREATE TABLE TBPAGE (
  NAME varchar,
  CODE varchar PRIMARY KEY,
  CATALOGID varchar,
  OERDER integer,
  FLAG varchar,
  URL varchar
);
CREATE TABLE TBPERMISSION (
  ID varchar PRIMARY KEY,
  CODE varchar,
  USERID varchar
);
CREATE TABLE TBPRODUCT (
  ID varchar PRIMARY KEY,
  PRODUCTCODE varchar,
  QUANTITY integer
);
CREATE TABLE TBPRODUCTLOCATION (
  ID varchar PRIMARY KEY,
  PRODUCTID varchar,
  LOCATIONID varchar,
  "order" integer
);
CREATE TABLE TBRECEIVETICKET (
  ID varchar PRIMARY KEY,
  CODE varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  CUSTOMID varchar,
  FLAG varchar,
  ORDERHEADID varchar,
  REMARK varchar
);
CREATE TABLE TBRECEIVETICKETLINE (
  ID varchar PRIMARY KEY,
  RECEIVETICKETID varchar,
  LINE integer,
  MATERIELID varchar,
  REFERENCEQUANTITY double precision,
  UNITID varchar,
  ACTUALQUANTITY double precision,
  UNITCOST double precision
);
CREATE TABLE TBRETURNTICKET (
  ID varchar PRIMARY KEY,
  LINEID varchar,
  CODE varchar,
  RETURNDATE timestamp,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  REMARK varchar,
  FLAG varchar
);
CREATE TABLE TBRETURNTICKETLINE (
  ID varchar PRIMARY KEY,
  INSTRUCTIONLINEDETID varchar,
  RETURNTICKETID varchar,
  LINE integer,
  MATERIELID varchar,
  UNITID varchar,
  STRUCTIONID varchar,
  QUANTITY double precision,
  RETURNTICKETQUANTITY double precision,
  REMARK varchar
);
CREATE TABLE TBTRANSHEAD (
  ID varchar PRIMARY KEY,
  LINEID varchar,
  TRANSTYPE varchar,
  REFERENCE varchar,
  CUSTOMID varchar,
  INSDATE timestamp,
  INSERTOPERATER varchar
);
CREATE TABLE TBTRANSLINE (
  ID varchar PRIMARY KEY,
  TRANSHEADID varchar,
  LINE integer,
  MID varchar,
  REFERENCEQUANTITY double precision,
  UNITID varchar,
  ACTUALQUANTITY double precision,
  UNITCOST double precision
);
CREATE TABLE TBUNIT (
  ID varchar PRIMARY KEY,
  CODE varchar,
  NAME varchar,
  FLAG varchar
);
CREATE TABLE TBUSER (
  ID varchar PRIMARY KEY,
  PASSWORD varchar,
  FLAG varchar,
  TELEPHONE varchar,
  ISSUPER varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  NAME varchar
);
CREATE TABLE TBVALUESTAT (
  ID varchar PRIMARY KEY,
  NAME varchar,
  FROMDATE timestamp,
  ENDDATE timestamp,
  LINEID varchar
);
CREATE TABLE TBWAREHOUSE (
  ID varchar PRIMARY KEY,
  NAME varchar,
  CODE varchar,
  MASTER varchar,
  REMARK varchar,
  FLAG varchar,
  INSERTDATE timestamp,
  INSERTOPERATER varchar,
  ISFINISHPRODUCT varchar
);

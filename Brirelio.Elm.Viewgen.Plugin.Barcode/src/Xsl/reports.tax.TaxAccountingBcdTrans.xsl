<?xml version="1.0" encoding="UTF-8"?>
<!-- Barcode content of one salary certificate record: input is the Person, the record is the taxIndex-th
     element named barcodeType; the employer comes from the parameters. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="UTF-8" indent="no"/>
  <xsl:param name="taxIndex" select="1"/>
  <xsl:param name="barcodeType" select="'TaxSalary'"/>
  <xsl:param name="sysV" select="''"/>
  <xsl:param name="sid" select="''"/>
  <xsl:param name="verbose" select="'False'"/>
  <xsl:param name="HRRC" select="''"/>
  <xsl:param name="ZIP" select="''"/>
  <xsl:param name="UID" select="''"/>
  <xsl:param name="CLCompany" select="''"/>
  <xsl:param name="ContactPerson" select="''"/>
  <xsl:param name="ContactStreet" select="''"/>
  <xsl:param name="ContactPostbox" select="''"/>
  <xsl:param name="ContactLocalitiy" select="''"/>
  <xsl:param name="ContactCity" select="''"/>
  <xsl:param name="ContactCountry" select="''"/>
  <xsl:param name="ContactPhone" select="''"/>

  <xsl:template match="/">
    <TaxBarcode sysV="{$sysV}" sid="{$sid}" type="{$barcodeType}">
      <Employer uid="{$UID}">
        <Name><xsl:value-of select="$HRRC"/></Name>
        <ComplementaryLine><xsl:value-of select="$CLCompany"/></ComplementaryLine>
        <Street><xsl:value-of select="$ContactStreet"/></Street>
        <Postbox><xsl:value-of select="$ContactPostbox"/></Postbox>
        <Locality><xsl:value-of select="$ContactLocalitiy"/></Locality>
        <ZIP><xsl:value-of select="$ZIP"/></ZIP>
        <City><xsl:value-of select="$ContactCity"/></City>
        <Country><xsl:value-of select="$ContactCountry"/></Country>
        <ContactPerson><xsl:value-of select="$ContactPerson"/></ContactPerson>
        <Phone><xsl:value-of select="$ContactPhone"/></Phone>
      </Employer>
      <xsl:copy-of select="*/*[local-name() = 'Particulars']"/>
      <xsl:copy-of select="(*//*[local-name() = $barcodeType])[position() = $taxIndex]"/>
    </TaxBarcode>
  </xsl:template>
</xsl:stylesheet>

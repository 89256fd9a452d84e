<?xml version="1.0" encoding="UTF-8"?>
<!-- Salary certificate (Lohnausweis): one page per TaxSalary / TaxAnnuity of the persons startIndex..endIndex
     (only residents of CantonOnly when set), with its PDF417 barcodes from BarcodeImageInfos.xml in barcodeDir;
     lastPage adds a summary page. A line "@page" starts a page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:param name="language" select="'de'"/>
  <xsl:param name="specimen" select="'false'"/>
  <xsl:param name="startIndex" select="1"/>
  <xsl:param name="endIndex" select="1"/>
  <xsl:param name="barcodeDir" select="'.'"/>
  <xsl:param name="showBarcode" select="'true'"/>
  <xsl:param name="labelTexteFile" select="''"/>
  <xsl:param name="standardRemarksFile" select="''"/>
  <xsl:param name="lastPage" select="'false'"/>
  <xsl:param name="CantonOnly" select="''"/>
  <xsl:param name="alignment" select="'right'"/>
  <xsl:param name="sigValue" select="'noSig'"/>
  <xsl:param name="companySig" select="''"/>
  <xsl:variable name="nl" select="'&#10;'"/>
  <xsl:variable name="tab" select="'&#9;'"/>
  <xsl:variable name="labels" select="document($labelTexteFile)/messages"/>
  <xsl:variable name="remarks" select="document($standardRemarksFile)/messages"/>
  <xsl:variable name="index" select="document(concat($barcodeDir, '/BarcodeImageInfos.xml'))/BarcodeImageInfos"/>
  <xsl:variable name="company" select="//*[local-name() = 'Company'][1]/*[local-name() = 'CompanyDescription']"/>

  <xsl:template name="label">
    <xsl:param name="set" select="$labels"/>
    <xsl:param name="key"/>
    <xsl:value-of select="$set/msg[@key = $key]/*[local-name() = $language]"/>
  </xsl:template>

  <xsl:template match="/">
    <xsl:variable name="persons" select="//*[local-name() = 'Staff']/*[local-name() = 'Person']"/>
    <xsl:for-each select="$persons">
      <xsl:variable name="i" select="position()"/>
      <xsl:variable name="p" select="*[local-name() = 'Particulars']"/>
      <xsl:if test="$i &gt;= $startIndex and $i &lt;= $endIndex and ($CantonOnly = '' or .//*[local-name() = 'ResidenceCanton'] = $CantonOnly)">
        <xsl:for-each select=".//*[local-name() = 'TaxSalary' or local-name() = 'TaxAnnuity']">
          <xsl:variable name="style" select="local-name()"/>
          <xsl:variable name="n" select="count(preceding::*[local-name() = $style][generate-id(ancestor::*[local-name() = 'Person'][1]) = generate-id(current()/ancestor::*[local-name() = 'Person'][1])]) + 1"/>
          <xsl:value-of select="concat('@page', $nl, '# ')"/>
          <xsl:call-template name="label">
            <xsl:with-param name="key"><xsl:choose><xsl:when test="$style = 'TaxAnnuity'">annuity</xsl:when><xsl:otherwise>title</xsl:otherwise></xsl:choose></xsl:with-param>
          </xsl:call-template>
          <xsl:value-of select="$nl"/>
          <xsl:if test="$specimen = 'true'"><xsl:value-of select="concat('SPECIMEN', $nl)"/></xsl:if>
          <xsl:value-of select="concat($company/*[local-name() = 'Name']/*[local-name() = 'HR-RC-Name'], $nl)"/>
          <xsl:for-each select="$company/*[local-name() = 'Address']">
            <xsl:value-of select="concat(*[local-name() = 'Street'], ', ', *[local-name() = 'ZIP-Code'], ' ', *[local-name() = 'City'], $nl)"/>
          </xsl:for-each>
          <xsl:value-of select="$nl"/>
          <xsl:call-template name="label"><xsl:with-param name="key" select="'employee'"/></xsl:call-template>
          <xsl:value-of select="concat($tab, $p/*[local-name() = 'Lastname'], ' ', $p/*[local-name() = 'Firstname'], $tab, $p//*[local-name() = 'SV-AS-Number'], $tab, $p/*[local-name() = 'DateOfBirth'], $nl, $nl)"/>
          <xsl:for-each select=".//*[not(*)][normalize-space(.) != '']">
            <xsl:value-of select="concat($tab, local-name(), $tab, normalize-space(.), $nl)"/>
          </xsl:for-each>
          <xsl:value-of select="$nl"/>
          <xsl:call-template name="label"><xsl:with-param name="set" select="$remarks"/><xsl:with-param name="key" select="'remark'"/></xsl:call-template>
          <xsl:value-of select="$nl"/>
          <xsl:call-template name="label"><xsl:with-param name="key" select="'signature'"/></xsl:call-template>
          <xsl:value-of select="concat($tab, $sigValue, $tab, $companySig, $nl)"/>
          <xsl:if test="$showBarcode = 'true'">
            <xsl:variable name="sv" select="string($p//*[local-name() = 'SV-AS-Number'])"/>
            <xsl:variable name="suffix" select="concat($i, $p/*[local-name() = 'Sex'], $p/*[local-name() = 'DateOfBirth'], $style, $n)"/>
            <xsl:for-each select="$index/BarcodeImageInfo[starts-with(@name, $sv) and substring(@name, string-length(@name) - string-length($suffix) + 1) = $suffix]/BarcodeFileNames/Filename">
              <xsl:value-of select="concat('@image ', $barcodeDir, '/', ., $nl)"/>
            </xsl:for-each>
          </xsl:if>
        </xsl:for-each>
      </xsl:if>
    </xsl:for-each>
    <xsl:if test="$lastPage = 'true'">
      <xsl:value-of select="concat('@page', $nl, '# ')"/>
      <xsl:call-template name="label"><xsl:with-param name="key" select="'summary'"/></xsl:call-template>
      <xsl:value-of select="concat($tab, count($persons[position() &gt;= $startIndex and position() &lt;= $endIndex]//*[local-name() = 'TaxSalary' or local-name() = 'TaxAnnuity']), $nl)"/>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
